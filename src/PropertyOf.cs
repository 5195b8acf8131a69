/*
 * On the standalone build, labels the TextMesh with an order name and email read from cookies; on
 * other builds the label is empty.
 */
using UnityEngine;

public class PropertyOf : MonoBehaviour 
{
	void Start () 
	{
		string text = string.Empty;
		//Priot APK
		if(Global.use.build == EnumBuildTarget.EvvivanStandalone)
		{
			text = string.Format("Property of {0} <{1}>", EvvivanCookies.GetString("orderName"), EvvivanCookies.GetString("orderEmail"));
		}
		
		// A label longer than 60 characters is cut to its first 60, followed by "...".
		if(text.Length > 60)
			text = text.Substring(0, 60) + "...";
		
		TextMesh mesh= (TextMesh)GetComponent(typeof(TextMesh));
		if(mesh)
			mesh.text = text;		
	}
	
}
