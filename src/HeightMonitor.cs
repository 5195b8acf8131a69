/*
 * Tracks the squid named in the spawn message and, each physics step, turns its height into two
 * fractions: one over the whole world bounds and one over the top band.
 */
using UnityEngine;

[AddComponentMenu("Gameplay/Gameplay")]
public class HeightMonitor : MonoBehaviour
{
	//---- squid to watch
	Transform target;
	public float boundLow = 0, boundHigh = 600;
	public float boundHighBegin = 400;

	
	//---- position
	[HideInInspector] public float positionWorld = 0;
	[HideInInspector] public float positionTop = 0;

	public void Start()
	{
		Messenger.instance.Listen("gameplay", this);
	}
	
	public void _SquidSpawned(MessageSquidSpawned msg)
	{
		target = msg.squid.transform;
	}

	public void FixedUpdate()
	{
		// Until _SquidSpawned arrives there is no target, so both positions stay at their last
		// values, initially 0.
		if(!target) return;
		positionWorld = GetPositionWorld(target.position.y);
		positionTop = GetPositionTop(target.position.y);
	}
	
	public float GetPositionWorld(float y)
	{
		return Helpers.PercentInRange(y, boundLow, boundHigh);
	}
	
	public float GetPositionTop(float y)
	{
		return Helpers.PercentInRange(y, boundHighBegin, boundHigh);
	}
}
