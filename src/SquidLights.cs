/*
 * Sets the world light, squid light and godray from the height monitor's depth values. Update
 * recomputes their target colours every frame but applies them only after the intro. Start blacks
 * the lights out, waits for a left click, then ramps them up over about three seconds toward the
 * targets Update keeps refreshing.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("Squid/Squid Lights")]
[System.Serializable]
public class SquidLights : MonoBehaviour
{
	public Light lightSquid,
				lightWorld;
				
	public float	baseLow, 
					baseHigh, 
					raysLow, 
					raysHigh;

	Squid			squid;

	public Renderer godray;
	Color			initialColorWorld, 
					initialColorSquid,
					initialColorGodray,
					targetColorWorld,
					targetColorSquid,
					targetColorGodray;

	private bool isIntro;
				
	private HeightMonitor height;

	public SquidLights()
	{
		baseLow = 0.1f;
		baseHigh = 0.2f;
		raysLow = 0.5f;
		raysHigh = 0.8f;
		isIntro = true;
	}
	
	public void Awake( )
	{
		squid = (Squid)GetComponent( typeof(Squid) );
		initialColorWorld = lightWorld.color;
		initialColorSquid = lightSquid.color;
		initialColorGodray = godray.material.color;
	}

	public IEnumerator Start()
	{
		height = Gameplay.use.heightMonitor;

		isIntro = true;

		lightWorld.color = targetColorWorld * 0;
		lightSquid.color= targetColorSquid * 0;
		godray.renderer.material.color = targetColorGodray * 0;

		while(!Input.GetMouseButtonDown(0))
		{
			yield return null;
		}
		// The step is deltaTime/3, so the ramp takes about three seconds. Each frame scales the
		// current targets, which follow depth changes during the fade.
		for(float i=0; i<1; i+= Time.deltaTime/3)
		{
			lightWorld.color = targetColorWorld * i;
			lightSquid.color = targetColorSquid * i;
			godray.renderer.material.color = targetColorGodray * i;
			yield return null;
		}

		isIntro = false;
		yield break;
	}
	
	public void Update()
	{
		float depthBase = Helpers.PercentInRange( height.positionWorld, baseLow, baseHigh );
		float depthRays = Helpers.RemapRange( height.positionWorld, baseLow, baseHigh, 0.3f, 1.0f );

		// Range runs from 200 to 1200 as the position moves from baseLow to baseHigh.
		lightWorld.range = Mathf.Lerp( 200.0f, 1200.0f, depthBase );
		targetColorWorld = initialColorWorld;
		targetColorSquid = (initialColorSquid * depthRays);
		
		// Above the top, positionTop overrides the range and intensity and blends toward white. At
		// 0.5, intensity is 1.5 and range is 2100.
		if( height.positionTop > 0 )
		{
			lightWorld.intensity = Mathf.Lerp( 1, 2, height.positionTop );
			lightWorld.range = Mathf.Lerp( 1200, 3000, height.positionTop );
			targetColorWorld = Color.Lerp( targetColorWorld, Color.white, height.positionTop );
		}

		float depthGodray = Helpers.PercentInRange( height.positionWorld, raysLow, raysHigh );
		targetColorGodray = initialColorGodray * depthGodray;
		
		// During the intro, the targets are still updated but the lights are left to Start's ramp.
		if( isIntro ) return;
		lightWorld.color = targetColorWorld;
		lightSquid.color = targetColorSquid;
		godray.renderer.material.color = targetColorGodray;
	}
}
