/*
 * Mouse-only version of the squid steering. While either mouse button is held, it pushes the
 * rigidbody toward the Mouse3D position and aligns the body to its velocity. There is no input
 * pull and no turn cap on that alignment. The right button doubles the push, height damping is
 * built in, and releasing the left button clears freezeRotation. The z coordinate stays pinned to
 * the starting depth.
 */
using UnityEngine;

[AddComponentMenu("Squid/Squid Movement")]
[System.Serializable]
public class SquidMovementTest : MonoBehaviour {
	public float depth = 0;
	
	public float twistAngle = 0;
	
	public void Start() {
		depth = transform.position.z;
	}

	public void FixedUpdate () {
		DebugWatch.Begin("Squid Move");

		// Drag rises with height, from y 500 to 700, matching the other movement component.
		rigidbody.drag = Helpers.RemapRange(transform.position.y,500,700,1,5);
		float force = 0;
		
		if (Input.GetMouseButton(0) || Input.GetMouseButton(1)) {
			
			Vector3 target = Mouse3D.mouse.position - transform.position;
			
			// At speed 40 the force is 60, and it is 120 while the right button is held; the
			// doubling happens before the clamp to zero.
			force = 100 - rigidbody.velocity.magnitude;
			if (Input.GetMouseButton(1)) force *= 2;
			if (force < 0) force = 0;
			
			float angleReduce = Helpers.RemapRange(Mathf.Abs(Vector3.Angle(Vector3.up,target)), 0, 90, 0, 1);
			// Thrust fades as y climbs from 500 to 600.
			float heightReduce = Helpers.RemapRange(transform.position.y, 500, 600, 1, 0);
			
			DebugWatch.Add("Angle",Vector3.Angle(Vector3.up,target));
			DebugWatch.Add("Angle Reduce",angleReduce);
			DebugWatch.Add("Height Reduce",heightReduce);
			
			if (transform.position.y > 500) force *= angleReduce;
			force *= heightReduce;
			
			DebugWatch.Add("Force Distance",target.magnitude);
			float forceReduce = Helpers.PercentInRange(target.magnitude,0,3);
			
			DebugWatch.Add("Force Reduce",forceReduce);
			
			rigidbody.AddForce(target.normalized * force * forceReduce , ForceMode.Acceleration);
			
			//move in the direction rigidbody is going
			AlignToVelocity();
		}
		
		DebugWatch.Add("Force",force);
		DebugWatch.Add("Velocity",rigidbody.velocity.magnitude);
		
		// GetMouseButtonUp reports only the frame in which the button was released.
		if (Input.GetMouseButtonUp(0))
			rigidbody.freezeRotation = false;
		
		Vector3 pos = transform.position;
		pos.z = depth;
		transform.position = pos;
		
		DebugWatch.End();
	}
	
	public void AlignToVelocity() {
		//linear align
		Vector3 current = transform.forward;
		
		Vector3 target = rigidbody.velocity.normalized;
		
		// In this version scale saturates at speed 10 rather than 5.
		float scale = Helpers.PercentInRange(rigidbody.velocity.magnitude,0,10);
		
		Vector3 better = Vector3.RotateTowards(current,target,7 * Mathf.Deg2Rad * scale,7 * Mathf.Deg2Rad * scale);
		
		float smooth = Helpers.PercentInRange(rigidbody.velocity.magnitude,1,5);
		
		DebugWatch.Add("Smooth",smooth);
		
		Vector3 newForward = Vector3.Slerp(current,better,smooth);
		
		Vector3 point = transform.position + newForward * 2;
		
		point.z = transform.position.z;
		
		// The look point is 2 units ahead on the current z plane, and the turn has no per-step
		// cap.
		transform.LookAt(point,Vector3.forward);
		
		//twisting
		
		float twist = Helpers.PercentInRange(rigidbody.velocity.magnitude,10,20);
		twistAngle += twist * Time.deltaTime * 140;
		if (twistAngle > 360) twistAngle-= 360;
		transform.Rotate(new Vector3(0,0,twistAngle));
		
		DebugWatch.Add("Twist Angle",twistAngle);
	}
}
