/*
 * Drives an AI helicopter that takes off, chases Player and shoots at it, then heads back toward
 * its start point once its fuel runs out. The rotors spin on every unpaused frame. After
 * ReadyForAction, the copter first climbs to airSize, and only then does Update steer, drift and
 * move it with the same ang/auxAng heading scheme as the pursuer car. Firing uses the distance
 * computed in the same frame, and since moveDirection.y stays 0, the copter holds its altitude
 * once airborne.
 */
using UnityEngine;

public class CopterController : MonoBehaviour {
	public GameObject Player;
	public GameObject wLeft;
	public GameObject wRight;
	public Transform Heli1, Heli2;
	public GameObject bulletPrefab;
	public GameObject playerObject3D;
	public AudioClip sfxShoot;
	
	private float speed = 0;
	private float steering = 0;
	public float speedMax = 9;
	public float speedAccel = 9;
	public float steeringMax = 5;
	public float steeringAcel = 16;
	private Vector3 moveDirection = Vector3.zero;
	public float elevationSpeed = 2;
	
	private float driftDelay = 10;
	private float ang = 0;
	private float auxAng = 0;
	
	
	
	private AudioSource sfxCop; 
	private	CharacterController controller;
	float contTurnLeft = 0; 
	float contTurnRight = 0;
	private bool turnLeft = false;
	private bool turnRight = false;
	private bool driftLeft = false;
	private bool driftRight = false;
	private bool readyForAction = false; 
	/// <summary>
	/// True until the climb to airSize finishes; no fuel use, steering or firing happens before
	/// then.
	/// </summary>
	private bool onGround = true;
	private float airSize = 1.5f;
	private float shootDelay = 0;
	private float shootDelayMax = 0.25f;
	
	/// <summary>
	/// Seconds of chase; once it drops below 0, the target becomes initPos.
	/// </summary>
	public float FuelDuration = 5;
	private Vector3 initPos;
	/// <summary>
	/// Firing range; the return leg sets dist to 4000, which stops firing at the default of 200.
	/// </summary>
	public float MinShootDist = 200;
	
	void Start () {
		ang = auxAng = transform.eulerAngles.y;
		controller = GetComponent<CharacterController> ();
		sfxCop = GetComponent<AudioSource> (); 
		
		// Start position, used as the target once fuel runs out.
		initPos = transform.position;
	}
	
	public void ReadyForAction(){
		GameVar.CheckSFXVol( sfxCop );
		sfxCop.Play ();
		readyForAction = true;
	}
	
	void Update () {
		float difToTargetZ = 0;
		float difToTargetX = 0;
		float degToTarget = 0;
		float dist = 0;
		if(!GameVar.isPaused){
			Heli1.transform.Rotate(new Vector3(0, 0, 450 * Time.deltaTime));
			Heli2.transform.Rotate(new Vector3(0, 0, 450 * Time.deltaTime));
			if(GameVar.canGO && GameVar.gameStatus == string.Empty){
				if(readyForAction){
					if(onGround){
						Vector3 pos = transform.position;
						// Climbs at elevationSpeed per second; at the default 2, reaching 1.5
						// takes 0.75 s.
						if(transform.position.y < airSize){
							pos.y += elevationSpeed * Time.deltaTime;
							transform.position = pos;
						}else{
							// Any overshoot above airSize is taken back.
							if(pos.y > airSize){
								pos.y = airSize;
								transform.position = pos;
							}
							onGround = false;
						}
					}else{
						
						FuelDuration -= Time.deltaTime;
						if(FuelDuration < 0){
							difToTargetZ = initPos.z - transform.position.z;
							difToTargetX = initPos.x - transform.position.x;
							
							dist = 4000;
						}else{
							difToTargetZ = Player.transform.position.z - transform.position.z;
							difToTargetX = Player.transform.position.x - transform.position.x;
							dist = Mathf.Sqrt(difToTargetZ*difToTargetZ+difToTargetX*difToTargetX);
						}
						// CALCULAR ANGULO CORRETO DE VIRAGEM
						degToTarget = Mathf.Floor(Mathf.Atan2(difToTargetX, difToTargetZ)/Mathf.PI/2*360);
						float actualAngle = ang;
						if(actualAngle > 360){ 
							actualAngle-= 360; 
						}
						if(actualAngle < 0){ 
							actualAngle+= 360; 
						}
						if(degToTarget < 0){
							degToTarget += 360;
						}	
						if(actualAngle >= 0 && actualAngle <= 90){
							if(degToTarget >= 270 && degToTarget <= 360){
								turnLeft = true;
								turnRight = false;
							}else{
								if(actualAngle > degToTarget){
									turnLeft = true; turnRight = false;
								}else if(actualAngle < degToTarget){
									turnRight = true; turnLeft = false;
								}
							}
						}else if(actualAngle >= 270 && actualAngle <= 360){
							if(degToTarget >= 0 && degToTarget <= 90){
								turnRight = true;
								turnLeft = false;
							}else{
								if(actualAngle > degToTarget){
									turnLeft = true; turnRight = false;
								}else if(actualAngle < degToTarget){
									turnRight = true; turnLeft = false;
								}
							}
						}else{
							if(degToTarget >= actualAngle){
								if(Mathf.Abs(actualAngle-degToTarget) <= 180){
									turnRight = true; turnLeft = false;
								}else{
									turnLeft = true; turnRight = false;
								}
							}else{
								if(Mathf.Abs(actualAngle-degToTarget) <= 180){
									turnRight = false; turnLeft = true;
								}else{
									turnLeft = false; turnRight = true;
								}
							}
						}
						if(Mathf.Floor(actualAngle) == Mathf.Floor(degToTarget)){ turnLeft = false; turnRight = false; }
						// Snaps to the target within 5 degrees, with the gap measured without
						// wrapping.
						if(Mathf.Abs(actualAngle-degToTarget) < 5){
							ang = degToTarget;
							turnLeft = false;
							turnRight = false;
						}
						// Speed is time-scaled here, so 9 per second reaches the default maximum
						// of 9 in about 1 s, and fuel has no effect on it.
						if(speed < speedMax){
							speed += speedAccel * Time.deltaTime;
							if(speed > speedMax){
								speed = speedMax;
							}
						}
						// Turning zeroes any opposite steering, adds steeringAcel per second up to
						// steeringMax, and after 0.5 s leans the model toward 15 degrees of roll.
						if(turnRight){
							if(steering < 0){ steering = 0;}
							contTurnLeft = 0;
							contTurnRight += Time.deltaTime;
							steering += steeringAcel * Time.deltaTime;
							if(contTurnRight > 0.5f){
								float zang = Mathf.LerpAngle(			                     
									 playerObject3D.transform.localEulerAngles.z,
									 15f, 
									 Time.deltaTime*10 );
								playerObject3D.transform.localEulerAngles = new Vector3(0, 0, zang);
							}
							if(steering > steeringMax){ steering = steeringMax; }
						}
						if(turnLeft){ 
							if(steering > 0){ steering = 0;}
							contTurnRight = 0; 
							contTurnLeft += Time.deltaTime; 
							if(contTurnLeft > 0.5f){
								float zang = Mathf.LerpAngle(						                     
									 playerObject3D.transform.localEulerAngles.z,
									 -15f, 
									 Time.deltaTime*10 );
								playerObject3D.transform.localEulerAngles = new Vector3(0, 0, zang);
							}
							steering -= steeringAcel * Time.deltaTime;
							if(steering < -steeringMax){ steering = -steeringMax; }
						}
						if(!turnLeft && !turnRight){
							contTurnRight = 0; contTurnLeft = 0;
							playerObject3D.transform.localEulerAngles = new Vector3(0, 0, 0);
							steering *= 0.93f;
						}
						
						//drift
						if(ang >= 0 && ang <= 90){
							if(auxAng >= 270 && auxAng <= 360){
								driftLeft = true; driftRight = false;
							}else{
								if(ang > auxAng){
									driftLeft = true; driftRight = false;
								}else if(ang < auxAng){
									driftRight = true; driftLeft = false;
								}
							}
						}else if(ang >= 270 && ang <= 360){
							if(auxAng >= 0 && auxAng <= 90){
								driftRight = true; driftLeft = false;
							}else{
								if(ang > auxAng){
									driftLeft = true; driftRight = false;
								}else if(ang < auxAng){
									driftRight = true; driftLeft = false;
								}
							}
						}else{
							if(auxAng >= ang){
								if(Mathf.Abs(ang-auxAng) <= 180){
										driftRight = true; driftLeft = false;
								}else{
										driftLeft = true; driftRight = false;
								}
							}else{
								if(Mathf.Abs(ang-auxAng) <= 180){
										driftRight = false; driftLeft = true;
								}else{
										driftLeft = false; driftRight = true;
								}
							}
						}
						if(driftLeft){ 
							// With the defaults, the drift step is 5 * 9 / 1 = 45 degrees per
							// frame, clamped so auxAng never passes ang.
							auxAng -= steeringMax * speedMax / ( driftDelay /10);
							if(auxAng < ang){
								auxAng = ang;
							}
						}
						if(driftRight){ 
							auxAng += steeringMax * speedMax / ( driftDelay /10) ;
							if(auxAng > ang){
								auxAng = ang;
							}

						}
						driftLeft = driftRight = false;
						
						//drift fim
						float dirX = Mathf.Sin(auxAng * Mathf.PI / 180) * speed;
						float dirZ = Mathf.Cos(auxAng * Mathf.PI / 180) * speed;
						
						// In range, two bullets leave the wLeft and wRight points with the
						// copter's rotation every 0.25 s; the delay counts down only while in
						// range, so time spent out of range does not shorten it.
						if(dist < MinShootDist){
							if(shootDelay <= 0){
								// The clip is swapped only when needed, replacing the one played
								// by ReadyForAction.
								if(sfxCop.clip != sfxShoot) { sfxCop.clip = sfxShoot; }
								GameVar.CheckSFXVol( sfxCop );
								sfxCop.Play();
								Instantiate(bulletPrefab, wLeft.transform.position, transform.rotation);
								Instantiate(bulletPrefab, wRight.transform.position, transform.rotation);
								shootDelay = shootDelayMax;
							}else{
								shootDelay -= Time.deltaTime;
							}
						}
						
						moveDirection = new Vector3(dirX, moveDirection.y, dirZ);
						
						steering -= steering * 0.1f;
						ang += steering;
						
						// Yaw follows auxAng; there is no gravity or grounding step, so movement
						// stays horizontal.
						transform.eulerAngles = new Vector3(0, auxAng, 0);
						controller.Move(moveDirection*Time.deltaTime);						
					}
				}
				
			}else if(GameVar.gameStatus != string.Empty){
				// Movement happens only in the flying branch above, so with an end status the
				// copter stays still and its speed is reset.
				speed = 0;
			}
		}  
		
	}
}
