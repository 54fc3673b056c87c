/*
 * Drives an AI pursuer car that steers toward Player, using a CharacterController for movement and
 * collisions. Update calls UpdateChase each frame. Once the game is running and ReadyForAction has
 * been called, UpdateChase picks a target heading (ang), spends turbo charges, and sets speed and
 * steering. On every unpaused frame, a lagging heading (auxAng) then moves toward ang and the car
 * moves along auxAng. The collision callbacks share the lives counter: a hit with lives above zero
 * costs a life and knocks the car back, while a hit at zero wrecks it and starts a countdown to
 * removal in Update.
 */
using UnityEngine;

public class CopController : MonoBehaviour {
	public GameObject Player;
	public GameObject turbo;
	public GameObject crash;
	public GameObject dummyLeft;
	public GameObject dummyRight;
	public GameObject playerObject3D;
	public GameObject characterBlow;
	public GameObject characterDrive;
	public GameObject pow;
	public AudioClip sfxTurbo;

	/// <summary>
	/// Forward speed along auxAng; negative values after a crash push the car backwards until
	/// acceleration brings it forward again.
	/// </summary>
	private float speed= 0;
	private float steering = 0;
	public float speedAccel = 0.1f;
	public float speedMax = 7;
	public float steeringMax = 4;
	public float steeringAcel = 12;
	private float gravity = 0.2f;
	private Vector3 moveDirection = Vector3.zero;
	private float turboSpeed = 0;
	/// <summary>
	/// Seconds of boost left; it is forced back to exactly 0 when the boost ends, because both the
	/// trigger test and the decay test compare it with 0 by equality.
	/// </summary>
	private float turboTime = 0;
	public float turboSpeedMax = 4;
	/// <summary>
	/// Countdown to the next pair of turbo effect spawns, refilled from turboCreateDelay.
	/// </summary>
	private float turboCreate = 0;
	private float turboCreateDelay = 0.1f;
	private float driftDelay = 10;
	/// <summary>
	/// ang is the heading the AI aims for; auxAng is the heading actually used for rotation and
	/// movement, and it trails ang by at most one drift step per frame.
	/// </summary>
	private float ang = 0;
	private float auxAng = 0;
	private bool isFalling = false;
	private AudioSource sfxCop; 
	private CharacterController controller;
	
	/// <summary>
	/// Turbo boosts this car can still fire.
	/// </summary>
	public int cantTurbo = 1;
	public int maxTurboDist = 10;
	
	/// <summary>
	/// Extra hits the car can take; a hit at 0 wrecks it and leaves lives at -1, after which
	/// neither collision branch runs.
	/// </summary>
	public int lives = 1;
	public float fuelDuration = 6;
	float contTurnLeft = 0; 
	float contTurnRight = 0;
	private bool turnLeft = false;
	private bool turnRight = false;
	private bool driftLeft = false;
	private bool driftRight = false;
	private bool readyForAction = false;
	public bool isAgressive = false;
	private bool readyToDie = false;
	/// <summary>
	/// Seconds the wreck stays in the scene once readyToDie is set.
	/// </summary>
	private float lifeTime = 10;
	/// <summary>
	/// While above 0, hits from other cops are ignored; it counts down in UpdateChase even while
	/// GameVar.isPaused is set.
	/// </summary>
	public float protectTime = 0;
	void Start () {
		// Both headings start from the placed rotation, so the car does not swing on its first
		// frame.
		ang = auxAng = transform.eulerAngles.y;
		controller = GetComponent<CharacterController> ();
		sfxCop = GetComponent<AudioSource>(); 

	}
	void OnTriggerEnter (Collider collider){
		// Only other objects tagged Cop count here; CarHuman is looked for only when that
		// Cop-tagged object has no CopController.
		if(collider.gameObject.GetInstanceID() != gameObject.GetInstanceID()){
			if(collider.gameObject.tag == "Cop"){
				if(protectTime <= 0){
					CopController otherCop = collider.gameObject.GetComponent<CopController>();
					if(otherCop){
						// Protecting the other cop for 0.5 s keeps it from also losing a life for
						// this same contact if its own trigger callback runs after this one.
						otherCop.protectTime = 0.5f;
						// Last life: stop the car, spawn crash at ground level and pow 2 units up,
						// swap the driver for the blown-off character at height 2, and mark the
						// car for removal in Update.
						if(lives == 0){	
							readyForAction = false;
							Instantiate(crash, new Vector3(transform.position.x, 0,transform.position.z) , Quaternion.identity);
							Instantiate(pow, new Vector3(transform.position.x, 2,transform.position.z) , Quaternion.identity);
							lives --;
							speed = 0;
							Quaternion rot = characterDrive.transform.rotation;
							Vector3 pos = characterDrive.transform.position;
							pos.y = 2;
							characterDrive.SetActive(false);
							Instantiate(characterBlow, pos ,rot );
							readyToDie = true;
						}else if(lives >= 1){
							lives --;
							Instantiate(crash, new Vector3(transform.position.x, 0,transform.position.z) , Quaternion.identity);
							speed = -6;
						}
					}else{
						CarHuman other = collider.gameObject.GetComponent<CarHuman>();
						if(other){
							if(lives == 0){
								readyForAction = false;
								Instantiate(crash, new Vector3(transform.position.x, 0,transform.position.z) , Quaternion.identity);
								Instantiate(pow, new Vector3(transform.position.x, 2,transform.position.z) , Quaternion.identity);
								lives --;
								speed = 0;
								Quaternion rot = characterDrive.transform.rotation;
								Vector3 pos = characterDrive.transform.position;
								pos.y = 2;
								characterDrive.SetActive(false);
								Instantiate(characterBlow, pos ,rot );
								readyToDie = true;
							}else if(lives >= 1){
								lives --;
								Instantiate(crash, new Vector3(transform.position.x, 0,transform.position.z) , Quaternion.identity);
								speed = -6;
							}
						}
					}
				}
			}
		}
	}
	
	void OnControllerColliderHit (ControllerColliderHit hit) {
		// Any controller contact except with Floor-tagged objects counts as a crash, with the same
		// life rules but without the protectTime check.
		if(hit.gameObject.tag != "Floor"){
			if(lives == 0){
				readyForAction = false;
				Instantiate(crash, new Vector3(transform.position.x, 0,transform.position.z) , Quaternion.identity);
				Instantiate(pow, new Vector3(transform.position.x, 2,transform.position.z) , Quaternion.identity);
				lives --;
				speed = 0;
				Quaternion rot = characterDrive.transform.rotation;
				Vector3 pos = characterDrive.transform.position;
				pos.y = 2;
				characterDrive.SetActive(false);
				Instantiate(characterBlow, pos ,rot );
				readyToDie = true;
			}else if(lives >= 1){
				lives --;
				Instantiate(crash, new Vector3(transform.position.x,
				                             0,
				                             transform.position.z) , Quaternion.identity);
				speed = -6;
			}
		}
	}
	
	/// <summary>
	/// Plays whatever clip sfxCop holds at that moment and lets UpdateChase start the chase.
	/// </summary>
	public void ReadyForAction(){
		GameVar.CheckSFXVol( sfxCop );
		sfxCop.Play ();
		readyForAction = true;
	}
	
	void UpdateChase () {
		protectTime -= Time.deltaTime;
		float difToTargetZ = 0;
		float difToTargetX = 0;
		float degToTarget = 0;
		float dist = 0;
		if(!GameVar.isPaused){
			// Chasing, fuel use and turbo run only while movement is allowed, no end status is set
			// and ReadyForAction has been called; the drift and movement block further down runs
			// on every unpaused frame regardless.
			if(GameVar.canGO && GameVar.gameStatus == string.Empty && readyForAction){
				fuelDuration -= Time.deltaTime;
				// Atan2 takes the x difference first, so it gives a Unity yaw where 0 is +Z and 90
				// is +X.
				difToTargetZ = Player.transform.position.z - transform.position.z;
				difToTargetX = Player.transform.position.x - transform.position.x;
				dist = Mathf.Sqrt(difToTargetZ*difToTargetZ+difToTargetX*difToTargetX);
				// A charge fires when the target is farther than maxTurboDist or, for aggressive
				// cops, closer than 3; the turboTime == 0 test stops a running boost from being
				// restarted, so at most one charge is spent per frame.
				if(cantTurbo > 0){
					if(dist > maxTurboDist){ 
						if(turboTime == 0){
						sfxCop.clip = sfxTurbo;
						GameVar.CheckSFXVol( sfxCop );
						sfxCop.Play ();
							cantTurbo--;
							turboTime = 2;
							turboSpeed = turboSpeedMax;
						}
					}
					if(isAgressive && dist < 3){
						if(turboTime == 0){
						sfxCop.clip = sfxTurbo;
						GameVar.CheckSFXVol( sfxCop );
						sfxCop.Play ();
							cantTurbo--;
							turboTime = 2;
							turboSpeed = turboSpeedMax;
						}
					}
				}
				// fim turbo
				if(turboTime > 0){
					if(turboCreate <= 0 && controller.isGrounded){
						turboCreate = turboCreateDelay;
						Instantiate(turbo, new Vector3(dummyLeft.transform.position.x, 0.25f, dummyLeft.transform.position.z), Quaternion.identity);
						Instantiate(turbo, new Vector3(dummyRight.transform.position.x,0.25f, dummyRight.transform.position.z), Quaternion.identity);
					}else{
						turboCreate -= Time.deltaTime;
					}
					turboTime -= Time.deltaTime;
					if(turboTime < 0){
						turboTime = 0;
						turboCreate = 0;
					}
				}
				// After the boost, the extra speed fades at 10 per second, so the default 4 is
				// gone in 0.4 s.
				if(turboTime == 0 && turboSpeed > 0){
					turboSpeed -= Time.deltaTime*10;
					if(turboSpeed < 0){
						turboSpeed = 0;
					}
				}
				// CALCULAR ANGULO CORRETO DE VIRAGEM
				degToTarget = Mathf.Floor(Mathf.Atan2(difToTargetX, difToTargetZ)/Mathf.PI/2*360);
				// Only one 360 correction is applied, so the sector tests below rely on ang
				// staying within one turn of 0 to 360.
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
				// The sectors let the turn cross the 0/360 seam the short way: at 10 with a target
				// of 350 it turns left; in the middle sector, at 180 with a target of 90, the gap
				// is 90, so it also turns left.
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
				// Within 5 degrees the heading snaps to the target and turning stops; the gap is
				// not wrapped here, so 359 against 2 does not snap.
				if(Mathf.Abs(actualAngle-degToTarget) < 5){
					ang = degToTarget;
					turnLeft = false;
					turnRight = false;
				}
				// With fuel, speed climbs by speedAccel each frame up to speedMax plus any turbo
				// and is pulled down as the turbo fades, with no gain while falling; without fuel
				// it decays by 2% per frame.
				if(fuelDuration > 0){
					if(speed < speedMax+turboSpeed && !isFalling){
						speed += speedAccel;
						if(speed > speedMax+turboSpeed){
							speed = speedMax+turboSpeed;
						}
					}
					if(speed > speedMax+turboSpeed){
						speed = speedMax+turboSpeed;
					}
				}else{
					speed *= 0.98f;
				}
				
				// A change of direction zeroes steering first so the turn starts from rest; after
				// 0.5 s of steady turning, the body leans toward 15 degrees of roll.
				if(turnRight){
					if(steering < 0){ steering = 0;}
					contTurnLeft = 0;
					contTurnRight += Time.deltaTime;
					steering += steeringAcel * Time.deltaTime;
					if(contTurnRight > 0.5f){
						float zang = Mathf.LerpAngle(			
						                     playerObject3D.transform.localEulerAngles.z,
						                    15f, 
						                    Time.deltaTime*10
							                     );
						playerObject3D.transform.localEulerAngles = new Vector3(0,0,zang);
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
						                      Time.deltaTime*10
						                    );
						playerObject3D.transform.localEulerAngles = new Vector3(0,0,zang);
					}
					steering -= steeringAcel * Time.deltaTime;
					if(steering < -steeringMax){ steering = -steeringMax; }
				}
				// Driving straight clears the lean timers and the roll, and bleeds off steering by
				// 7% per frame.
				if(!turnLeft && !turnRight){
					contTurnRight = 0; contTurnLeft = 0;
					playerObject3D.transform.localEulerAngles = new Vector3(0,0,0);
					steering *= 0.93f;
				}
				
			}else if(GameVar.gameStatus != string.Empty){
				// With an end status set, the car stops, though gravity and Move below still run.
				speed = 0;
			}

			// Drift: the same sector logic decides which way auxAng must move to reach ang.
			if(ang >= 0 && ang <= 90){
				if(auxAng >= 270 && auxAng <= 360){
					driftRight = true; driftLeft = false;
				}else{
					if(ang > auxAng){
						driftLeft = true; driftRight = false;
					}else if(ang < auxAng){
						driftRight = true; driftLeft = false;
					}
				}
			}else if(ang >= 270 && ang <= 360){
				if(auxAng >= 0 && auxAng <= 90){
					driftLeft = true; driftRight = false;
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
			// Each step is steeringMax * speedMax / (driftDelay / 10), which is 4 * 7 / 1 = 28
			// degrees with the defaults, clamped so auxAng never passes ang; with ang 10 and
			// auxAng 350, auxAng becomes 378, which is above 10, so it snaps to 10.
			if(driftLeft){ 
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
			
			// Velocity follows the lagging heading auxAng, not ang.
			float dirX = Mathf.Sin(auxAng * Mathf.PI / 180) * speed;
			float dirZ = Mathf.Cos(auxAng * Mathf.PI / 180) * speed;
			moveDirection = new Vector3(dirX, moveDirection.y, dirZ);
			
			// Steering loses 10% per frame before being added to ang, so ang keeps turning briefly
			// after the AI stops steering.
			steering -= steering * 0.1f;
			ang += steering;
			
			
			// Grounded: yaw follows auxAng, and a small fixed downward speed keeps isGrounded
			// reporting contact.
			if(controller.isGrounded){
				transform.eulerAngles = new Vector3(0, auxAng, 0);
				moveDirection.y = -0.5398992f;
			}else{
				// Airborne: gravity builds up, speed decays by 3% per frame and the car pitches at
				// 180 degrees per second; below -3 it stops accelerating, and below -18 it is
				// destroyed.
				moveDirection.y -= gravity * Time.deltaTime;
				if(!isFalling){
					if(transform.position.y < -3){
						isFalling = true;
					}
				}
				speed *= 0.97f;
				transform.Rotate(new Vector3(180 *Time.deltaTime,0,0));
				if(transform.position.y < -18){
					Destroy(gameObject);
				}
			}
			controller.Move(moveDirection*Time.deltaTime);
		}  

	}
	void Update () {
		UpdateChase();
		// After a fatal crash, the wreck stays for lifeTime seconds and is then removed.
		if(readyToDie){
			lifeTime -= Time.deltaTime;
			if(lifeTime < 0){
				Destroy(gameObject);
			}
		}
	}
}
