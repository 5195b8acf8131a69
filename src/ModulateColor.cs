/*
 * A single instance loops forever, picking a random entry from colors and blending myColor toward
 * it over colorChangeDuration seconds.
 */
using UnityEngine;
using System.Collections;
 
[System.Serializable]
public class ModulateColor : MonoBehaviour {
    /// <summary>
    /// Static, so the current blend endpoints are shared by the class rather than held per
    /// instance.
    /// </summary>
    private static Color colorFrom = Color.white;
    private static Color colorTo = Color.white;
	
	public Color[] colors;
	public float colorChangeDuration = 1.0f;
	
	public Color myColor;
	
	public static ModulateColor instance;
	
	public void Awake() {
	  // Any later copy destroys its whole GameObject, not just this component.
	  if (instance) Destroy(gameObject);
	  else instance = this;
	}
	
	public IEnumerator Start() {
		// The first PickColors moves this into colorFrom, so the first blend starts from the
		// inspector's myColor.
		colorTo = myColor;
		
		 while( true ) {
			PickColors();
			
			yield return StartCoroutine( SmoothlyChange() );
		}
	}
	
	public IEnumerator SmoothlyChange() {
		// t grows by deltaTime / colorChangeDuration. With a duration of 2 at 60 frames per
		// second, a blend lasts about 120 frames.
		for( float t = 0.0f; t < 1.0f; t += Time.deltaTime / colorChangeDuration ) {
			myColor = Color.Lerp(colorFrom, colorTo, t );
			yield return 0;
		}
		
		yield break;
	}
	
	public void PickColors()
	{
		colorFrom = colorTo;
		colorTo = colors[ Random.Range( 0, colors.Length ) ];
	}
	
	
}
