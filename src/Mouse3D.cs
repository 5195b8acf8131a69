using UnityEngine;

// The mouse on the play plane (z = 0), seen through the main camera.
[AddComponentMenu("Gameplay/Mouse 3D")]
public class Mouse3D : MonoBehaviour
{
	public static Mouse3D mouse;
	
	public void Awake()
	{
		mouse = this;
	}
	
	public Vector3 position {
		get {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			float enter;
			new Plane(Vector3.forward, Vector3.zero).Raycast(ray, out enter);
			return ray.GetPoint(enter);
		}
	}
}
