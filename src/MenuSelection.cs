/*
 * Inspector data for one main-menu entry: an availability flag, a label, highlight effects and a
 * tinted renderer.
 */
using UnityEngine;

[System.Serializable]
public class MenuSelection
{
	public string name;
	public bool active = true;
	public TextMesh text;
	public GameObject[] effects;	
	public Renderer colorRenderer;

}
