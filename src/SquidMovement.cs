/*
 * Steers a rigidbody toward a target point. LateUpdate sets the target to the Mouse3D position,
 * or, when either keyboard axis passes 0.1, to a point 3 units from the body along the axis
 * direction. FixedUpdate then applies acceleration toward inputPosition, scaled by speed headroom,
 * height and distance, and calls AlignToVelocity to turn and spin the transform. inputPosition is
 * the state the two methods share, so each physics step uses the target from the latest
 * LateUpdate. The z coordinate stays pinned to the depth read in Start.
 */
using UnityEngine;

[AddComponentMenu("Squid/Squid Movement Test")]
[System.Serializable]
public class SquidMovement : MonoBehaviour {
	public float depth = 0;
	private Transform transformC;
	private Rigidbody rigidbodyC;
	
	public float twistAngle = 0;
	
	
	private SquidBoost boost;

	Vector3 inputPosition;

	public void Awake() {
		transformC = transform;
		rigidbodyC = rigidbody;
	}

	public void Start() {
		// The starting z becomes the fixed plane that FixedUpdate restores every step.
		depth = transform.position.z;
		boost = GetComponentInChildren(typeof(SquidBoost)) as SquidBoost;
	}

	public void LateUpdate () {
		inputPosition = Mouse3D.mouse.position;

		if (Mathf.Abs(Input.GetAxis("Horizontal")) > 0.1f ||
		    Mathf.Abs(Input.GetAxis("Vertical")) > 0.1f) {		
			Vector3 dir = new Vector3(Input.GetAxis("Horizontal"),Input.GetAxis("Vertical"),0);
			dir *= 3;
			// An axis input of (1,0) puts the target 3 units along +x from the body, whatever the
			// mouse is doing.
			inputPosition = transformC.position + dir;
		}
	}

	public void FixedUpdate () {
		DebugWatch.Begin("Squid Move");

		// Drag is derived from height by remapping y between 500 and 700 onto 1 to 5.
		rigidbodyC.drag = Helpers.RemapRange(transformC.position.y,500,700,1,5);
		float force = 0;
		
		if (Input.GetMouseButton(0) ||
			Input.GetMouseButton(1) ||
		    Mathf.Abs(Input.GetAxis("Horizontal")) > 0.1f ||
		    Mathf.Abs(Input.GetAxis("Vertical")) > 0.1f) {
			
			Vector3 target = inputPosition - transformC.position;
			// Mathf.Lerp clamps its factor, so statSpeed 0 gives 80, 0.5 gives 100 and 1 gives
			// 120.
			float maxForce = Mathf.Lerp(80f,120f,Gameplay.use.statSpeed);
			
			// Force is the headroom left below maxForce: at maxForce 100 and speed 30 it is 70,
			// and the clamp below keeps it from going negative.
			force = maxForce - rigidbodyC.velocity.magnitude;

			if (force < 0) force = 0;
			
			// angleReduce grows as the target swings away from straight up, and it only applies
			// above y 500.
			float angleReduce = Helpers.RemapRange(Mathf.Abs(Vector3.Angle(Vector3.up,target)), 0, 90, 0, 1);
			
			float heightReduce = 1-Gameplay.use.heightMonitor.positionTop;
			
			DebugWatch.Add("Angle",Vector3.Angle(Vector3.up,target));
			DebugWatch.Add("Angle Reduce",angleReduce);
			DebugWatch.Add("Height Reduce",heightReduce);
			
			if (transform.position.y > 500) force *= angleReduce;
			force *= heightReduce;
			
			DebugWatch.Add("Force Distance",target.magnitude);
			// Thrust tapers as the target gets within 3 units, so the body eases onto the point.
			float forceReduce = Helpers.PercentInRange(target.magnitude,0,3);
			
			DebugWatch.Add("Force Reduce",forceReduce);
			
			rigidbodyC.AddForce(target.normalized * force * forceReduce , ForceMode.Acceleration);
			
			//move in the direction rigidbody is going
			AlignToVelocity();
		}
		
		DebugWatch.Add("Force",force);
		DebugWatch.Add("Velocity",rigidbody.velocity.magnitude);
		
		// z is reset after the physics push so that motion stays on the depth plane.
		Vector3 pos = transformC.position;
		pos.z = depth;
		transformC.position = pos;
		
		DebugWatch.End();
	}
	
	public void AlignToVelocity() {
		//linear align
		Vector3 current = transformC.forward;
		
		Vector3 target = rigidbodyC.velocity.normalized;
		
		float scale = Helpers.PercentInRange(rigidbodyC.velocity.magnitude,0,5);
		
		// Forward turns toward the velocity by up to 7 degrees per step, scaled by how close speed
		// is to 5.
		Vector3 better = Vector3.RotateTowards(current,target,7 * Mathf.Deg2Rad * scale,7 * Mathf.Deg2Rad * scale);
		
		// Below speed 1 smooth is 0, and the Slerp then keeps the current forward.
		float smooth = Helpers.PercentInRange(rigidbodyC.velocity.magnitude,1,5);
		
		DebugWatch.Add("Smooth",smooth);
		
		Vector3 newForward = Vector3.Slerp(current,better,smooth);
		
		Vector3 point = transformC.position + newForward * 2;
		
		//push point towards input
		point = Vector3.Slerp(point,inputPosition,0.09f);
		
		point.z = transform.position.z;
				
		Vector3 forwardTarget = point - transformC.position;
		
		forwardTarget.Normalize();
		
		float maxAngle = 5.7f * Mathf.Deg2Rad;
		
		// While boosting, the turn cap drops to 0.057 degrees per step.
		if (boost.isBoosting)
			maxAngle *= 0.01f;
		
		Vector3 forward = Vector3.RotateTowards(transformC.forward,forwardTarget,maxAngle,maxAngle);
		
		// LookAt uses world z as up, which resets the roll before the twist is applied.
		transformC.LookAt(forward + transformC.position,Vector3.forward);
		
		//twisting
		
		float twist = Helpers.PercentInRange(rigidbodyC.velocity.magnitude,10,20);
		// Twist builds at up to 140 degrees per second once speed passes 10 and wraps after 360;
		// Rotate applies the whole accumulated angle about local z each step, because LookAt has
		// just cleared the roll.
		twistAngle += twist * Time.deltaTime * 140;
		if (twistAngle > 360) twistAngle-= 360;
		transformC.Rotate(new Vector3(0,0,twistAngle));
		
		DebugWatch.Add("Twist Angle",twistAngle);
	}
}
