/*
 * Once at start, sets the attached TextMesh to show the current profile name.
 */
using UnityEngine;

public class LoggedInAs : MonoBehaviour 
{
	void  Start () 
	{
		TextMesh mesh= (TextMesh)GetComponent(typeof(TextMesh));
		mesh.text = "Logged In As: " + Evvivan.instance.profile.name;
	}
}
