/*
 * Drives an AI car around a loop of waypoint nodes with a CharacterController. Each frame it
 * compares the heading ang with the bearing to the current node to pick a turn. It builds up
 * steering that changes ang, and moves along a second heading, auxAng, that is pulled toward ang.
 * Trigger flags named after the node index advance the loop. Off the ground it falls under
 * gravity, slows, tumbles, and is deactivated once it drops far enough.
 */
using UnityEngine;

public class CarHuman : MonoBehaviour {

	public float speedAccel = 0.1f;
	public float speedMax = 7f;

	public float steeringMax = 4f;
	public float steeringAcel = 12f;

	float speed;
	float steering;

	public GameObject[] Nodes;
	/// <summary>
	/// Index into Nodes of the waypoint being chased; it is advanced only by the matching CarFlag
	/// trigger.
	/// </summary>
	int currentNode;

	/// <summary>
	/// ang is the steered heading; auxAng is the heading the car actually faces and moves along.
	/// </summary>
	float ang;
	float auxAng;

	float gravity = 8;
	private Vector3 moveDirection = Vector3.zero;

	float driftDelay = 3;

	bool isFalling = false;

	private CharacterController controller;

	// Use this for initialization
	void Start () {
		ang = auxAng = transform.eulerAngles.y;
		controller = GetComponent<CharacterController>();
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag == "CarFlag") {
			// Only the flag named for the current index counts, so flags hit out of order are
			// ignored. After the last node the index wraps to 0.
			if(collider.gameObject.name == "CarFlag" + currentNode){
				currentNode++;
				if(currentNode > Nodes.Length-1)
					currentNode = 0;
			}
		}
	}

	float contTurnLeft;
	float contTurnRight;

	bool turnLeft;
	bool turnRight;
	bool driftLeft;
	bool driftRight;

	// Update is called once per frame
	void Update () {

		float difToTargetZ = 0f;
		float difToTargetX = 0f;
		float degToTarget = 0f;

		if (!GameVar.isPaused)  {

			difToTargetZ = Nodes [currentNode].transform.position.z - transform.position.z;
			difToTargetX = Nodes [currentNode].transform.position.x - transform.position.x;
			// Bearing to the node in degrees: 0 is along +z and 90 along +x.
			degToTarget = Mathf.Floor (Mathf.Atan2 (difToTargetX, difToTargetZ) / Mathf.Deg2Rad);

			// The wrap adds or subtracts 360 only once, bringing values within one turn of the
			// range into 0..360 for comparison. ang itself is left unwrapped.
			float actualAngle = ang;

			if (actualAngle > 360)
				actualAngle -= 360;

			if (actualAngle < 0)
				actualAngle += 360;
		
			if (degToTarget < 0)
				degToTarget += 360;
		
			// Headings near 0/360 get special cases so the shorter way round is chosen. For
			// example, heading 10 with the node at bearing 300 turns left (steering goes negative
			// and lowers ang) instead of right through 290 degrees.
			if (actualAngle >= 0 && actualAngle <= 90) {
				if (degToTarget >= 270f && degToTarget <= 360f) {
					turnLeft = true;
					turnRight = false;
				} else if (actualAngle > degToTarget) {
					turnLeft = true;
					turnRight = false;
				} else {
					turnRight = true;
					turnLeft = false;
				}

			} else if (actualAngle >= 270 && actualAngle <= 360) {
				if (degToTarget >= 0f && degToTarget <= 90f) {
		
					turnRight = true;
					turnLeft = false;

				} else if (actualAngle > degToTarget) {
		
					turnLeft = true;
					turnRight = false;
				} else {
		
					turnRight = true;
					turnLeft = false;
				}
			} else {

				// Between 90 and 270 the raw difference decides. Heading 100 and bearing 200
				// differ by 100, which is at most 180, so the car turns right.
				if (degToTarget >= actualAngle) {
					if (Mathf.Abs (actualAngle - degToTarget) <= 180) {
		 
						turnRight = true;
						turnLeft = false;
					} else {
			 
						turnLeft = true;
						turnRight = false;
					}
				} else {
		
					if (Mathf.Abs (actualAngle - degToTarget) <= 180) {
		 
						turnRight = false;
						turnLeft = true;
					} else {
			
						turnLeft = false;
						turnRight = true;
					}
				}
			}

			if (Mathf.Floor (actualAngle) == Mathf.Floor (degToTarget)) {
		
				turnLeft = false;
				turnRight = false;
			}

			// Within 5 degrees the heading snaps exactly onto the bearing and both turn flags
			// clear.
			if (Mathf.Abs (actualAngle - degToTarget) < 5) {
		
				ang = degToTarget;
				turnLeft = false;
				turnRight = false;
			}

			// Speed grows by speedAccel per frame, not per second, and stops growing once the car
			// is falling.
			if (speed < speedMax && !isFalling) {
		
				speed += speedAccel;
		
				if (speed > speedMax)
					speed = speedMax;
			}

			if (speed > speedMax)
				speed = speedMax;
		
			if (turnRight) {
		
				// Steering is zeroed when the turn direction flips, so a reversal starts from
				// straight instead of first unwinding the old turn.
				if (steering < 0)
					steering = 0;
		 
				contTurnLeft = 0;
				contTurnRight += Time.deltaTime;
				steering += steeringAcel * Time.deltaTime;
		
				if (steering > steeringMax)
					steering = steeringMax;
		
			}

			if (turnLeft) {
		
				if (steering > 0)
					steering = 0;
		 
				contTurnRight = 0;
				contTurnLeft += Time.deltaTime;
				steering -= steeringAcel * Time.deltaTime;

				if (steering < -steeringMax)
					steering = -steeringMax;
		
			}

			if (!turnLeft && !turnRight) {
		
				contTurnRight = 0;
				contTurnLeft = 0;
		
				// With no turn requested, steering decays by 7% a frame toward zero.
				steering = steering * 0.93f;
			}
		}


		// This part runs even while paused, using the same quadrant cases to pick which way auxAng
		// moves relative to ang.
		if (ang >= 0 && ang <= 90) {
		
			if (auxAng >= 270f && auxAng <= 360f) {
				driftRight = true;
				driftLeft = false;
		 
			} else if (ang > auxAng) {
				driftLeft = true;
				driftRight = false;
			} else {
				driftRight = true;
				driftLeft = false;
			}
		
		} else if (ang >= 270 && ang <= 360) {
		
			if (auxAng >= 0f && auxAng <= 90f) {
		
				driftLeft = true;
				driftRight = false;
			} else if (ang > auxAng) {
		 
				driftLeft = true;
				driftRight = false;
			} else {
		 
				driftRight = true;
				driftLeft = false;
			}
		} else {

			if (auxAng >= ang) {
				if (Mathf.Abs (ang - auxAng) <= 180) {
		
					driftRight = true;
					driftLeft = false;
				} else {
		
					driftLeft = true;
					driftRight = false;
				}
			} else {
		
				if (Mathf.Abs (ang - auxAng) <= 180) {
		 
					driftRight = false;
					driftLeft = true;
				} else {
		 
					driftLeft = false;
					driftRight = true;
				}
			}
		}

		// The step is steeringMax*speedMax/(driftDelay/10), about 93.3 degrees with the defaults
		// 4, 7 and 3. The clamp stops auxAng at ang if it would pass it: for example, ang 10 and
		// auxAng 300 drift right to 393, which is clamped to 10.
		if (driftLeft) {
			auxAng -= steeringMax * speedMax / (driftDelay / 10);
		
			if (auxAng < ang)
				auxAng = ang;
		}

		if (driftRight) {
		
			auxAng += steeringMax * speedMax / (driftDelay / 10);
		
			if (auxAng > ang)
				auxAng = ang;
		}

		driftLeft = driftRight = false;

		// Sine for x and cosine for z match the bearing convention above, so auxAng 90 moves along
		// +x.
		float dirX = Mathf.Sin (auxAng * Mathf.Deg2Rad) * speed;

		float dirZ = Mathf.Cos (auxAng * Mathf.Deg2Rad) * speed;

		moveDirection = new Vector3 (dirX, moveDirection.y, dirZ);
		
		steering -= steering * 0.1f;

		ang += steering;

		if (controller.isGrounded) {
	 
			transform.eulerAngles = new Vector3 (0, auxAng, 0);
			
			// A small constant downward speed keeps Move pressing into the ground, so isGrounded
			// stays true from frame to frame.
			moveDirection.y = -0.5398992f;

		} else {

			moveDirection.y -= gravity * Time.deltaTime;
			
			// Below y -3 the car counts as falling and stops accelerating; below -18 it is
			// switched off.
			if (!isFalling) if (transform.position.y < -3) {
					
					isFalling = true;
				}
		
			speed = speed * 0.97f;
		
			transform.Rotate( new Vector3(180 *Time.deltaTime,0,0));

			if (transform.position.y < -18) {
	 
				gameObject.SetActive (false);
			}
		}

		controller.Move(moveDirection * Time.deltaTime);

	}
}
