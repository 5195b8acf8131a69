/*
 * Follows the squid named in a squid-spawned message, moving the camera in its plane toward a
 * point that leads the squid by its eased velocity. Camera depth and field of view come from speed
 * and are eased by a fixed fraction each physics step, and the camera turns partly toward the lead
 * point when the gap is large. Nothing moves until a target rigidbody is set.
 */
using UnityEngine;

[AddComponentMenu("Gameplay/Game Camera")]
[System.Serializable]
public class GameCamera : MonoBehaviour 
{
	public Transform targetTransform;
	public Rigidbody targetRigidbody;
	
	private float depth = 0;
	private float initialDepth = 0;
	private float targetDepth = 0;
	
	private float initialFov = 0;
	private float targetFov = 0;
	
	private float targetTilt = 0;

	private float tilt = 0;
	
	private Vector3 displace = Vector3.zero;
	private Vector3 displaceTarget = Vector3.zero;
	
	private Camera cameraC;
	private Transform transformC;
	
	public void Start() {
		depth = transform.position.z;
		initialDepth = depth;
		targetDepth = depth;
		
		cameraC = camera;
		initialFov = cameraC.fieldOfView;
		targetFov = cameraC.fieldOfView;
		transformC = transform;
		
		Messenger.instance.Listen("gameplay", this);
	}
	
	public void _SquidSpawned(MessageSquidSpawned msg) {
		targetTransform = msg.squid.transform;
		targetRigidbody = msg.squid.rigidbody;
	}
	
	public void FixedUpdate() {
		if (!targetRigidbody) return;
		DebugWatch.Begin("Camera");
		float speed = targetRigidbody.velocity.magnitude;

		Vector3 p = transformC.position;
		Vector3 tp = targetTransform.position;
		
		// Matching z makes the distances measure only the gap within the play plane.
		p.z = tp.z;
		float distance = Vector3.Distance(p, tp);
		DebugWatch.Add("Distance 1", distance);
		
		// The lead point runs ahead of the squid by 0.8 times its velocity and is eased toward
		// over time, so sudden turns do not jerk the view.
		displaceTarget = targetRigidbody.velocity * 0.8f;
		displace = Vector3.Lerp(displace, displaceTarget, Time.deltaTime / 1.5f);
		
		
		tp += displace;
		DebugWatch.Add("Displace", displace.magnitude);
		
		distance = Vector3.Distance(p, tp);
		DebugWatch.Add("Distance 2", distance);
		
		float newSmoothSpeed = 1.3f * Helpers.PercentInRange(distance, 11, 18);
		Vector3 newP = Vector3.Lerp(p, tp, newSmoothSpeed * Time.deltaTime);
		DebugWatch.Add("Smooth Speed", newSmoothSpeed);
		
		targetDepth = Helpers.RemapRange(speed, 5, 80, -30, -110);
		// The fixed 1% easing per step takes a depth of -30 heading to -110 to -30.8 after one
		// step.
		depth = Mathf.Lerp( depth, targetDepth, 0.01f);
		DebugWatch.Add("Depth Target", targetDepth);
		DebugWatch.Add("Depth Current", depth);
		
		// FOV
		targetFov = Helpers.RemapRange(speed, 34, 43, 60, 70);
		cameraC.fieldOfView = Mathf.Lerp(cameraC.fieldOfView, targetFov, 0.02f);
		DebugWatch.Add("FOV Target", targetFov);
		DebugWatch.Add("FOV Current", cameraC.fieldOfView);
		
		newP.z = depth;
		transform.position = newP;
		
		
		
		targetTilt = Mathfx.Hermite(Helpers.PercentInRange(distance, 14, 24)) * 0.55f;
		tilt = Mathf.Lerp(tilt, targetTilt, 1 * Time.deltaTime);
		DebugWatch.Add("Tilt Target", targetTilt);
		DebugWatch.Add("Tilt Current", tilt);
		
		// A tilt of 0 aims at the camera's previous position carried to the squid's depth, and a
		// tilt of 1 aims at the lead point.
		Vector3 tilOver = Vector3.Lerp(p, tp, tilt);
		transformC.LookAt(tilOver);
		
		DebugWatch.End();
	}
}
