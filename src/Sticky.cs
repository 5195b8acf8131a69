using UnityEngine;
using System.Collections;

[AddComponentMenu("Gathering/Sticky")]
public class Sticky : MonoBehaviour
{
	//---- state
	public Tentacle connectedTentacle;

	FixedJoint joint;
	float originalMass = 1;
	bool canAttach = true;


	//---- events
	
	//---- attach to a tentacle
	public void OnCollisionEnter(Collision col)
	{
		//---- must match tags
		if(!col.gameObject.CompareTag("Tentacle")) return;
		// Tagged objects with no Tentacle component get a null here, and the next check returns.
		Tentacle t = (Tentacle)col.gameObject.GetComponent(typeof(Tentacle));
		
		//---- only stickies
		if(!t) return;
		
		//---- not at the ends
		if(t.position > 0.9f) return;
		
		//---- must be allowed to attach
		if(!canAttach) return;
		
		//---- must have available sockets
		if(t.stickyCount >= 2) return;

		
		//---- try connecting
		if(!t.ConnectSticky(this)) return;
		
		
		//---- passed all checks -- do the attach
		joint = (FixedJoint)col.gameObject.AddComponent("FixedJoint");
		// The joint lives on the tentacle and holds this body to it.
		joint.connectedBody = rigidbody;
		// Attaching is allowed again 1.5 s after Disconnect.
		canAttach = false; // can't attach right after
		
		// don't lock to 2D
		LockTo2D lock2d = (LockTo2D)GetComponent(typeof(LockTo2D));
		if(lock2d) lock2d.Unlock();
		
		// lower mass on attach
		originalMass = rigidbody.mass;
		// A lighter egg drags the arm less while it is attached.
		rigidbody.mass = 0.2f;
		
		// announce
		Egg egg = (Egg)GetComponent(typeof(Egg));
		if(egg)
			new MessageEggAttached(egg, t);
	}


	//---- Unstick from a tentacle
	public IEnumerator Disconnect()
	{
		// An egg that was never attached has no joint, so this does nothing.
		if(joint)
		{
			//---- break
			Destroy(joint);
			rigidbody.mass = originalMass; // rev back to original
			connectedTentacle.DisconnectSticky(this); // communicate disconnect
			connectedTentacle = null;
			
			//---- deal with locking
			Vector3 v = transform.position;
			// The egg is put back on the plane before LockTo2D is added again.
			v.z = 0;
			transform.position = v;
			gameObject.AddComponent(typeof(LockTo2D)); // lock it back to 2d, sorry
			
			rigidbody.velocity = rigidbody.velocity * 1.2f;
			
			//---- wait for a bit before reconnecting
			yield return new WaitForSeconds(1.5f);
			canAttach = true;
		}
	}
}
