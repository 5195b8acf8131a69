// Stand-in for the Unity engine: plain physics. Bodies integrate forces, joints hold offsets, overlaps send
// trigger and collision messages, rays hit sphere and box colliders. Static colliders block bodies; bodies need no
// response to each other.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public enum ConfigurableJointMotion { Locked, Limited, Free }
	public enum JointProjectionMode { None, PositionOnly, PositionAndRotation }

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public struct SoftJointLimit { public float limit, spring; }

	public struct ContactPoint { public Vector3 point, normal; public Collider thisCollider; }

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Rigidbody rigidbody;
		public Collider collider;
		public ContactPoint[] contacts;
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f, maxAngularVelocity = 7;
		public bool useGravity = true, isKinematic, freezeRotation, detectCollisions = true;
		internal Vector3 accel, angAccel;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { Apply(ref velocity, ref accel, force, mode); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - transform.position, force), mode);
		}
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		// Torque acts as on a unit body of this mass
		public void AddTorque(Vector3 torque, ForceMode mode) { Apply(ref angularVelocity, ref angAccel, torque, mode); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(torque), mode); }
		void Apply(ref Vector3 v, ref Vector3 a, Vector3 f, ForceMode mode)
		{
			float m = mass > 0 ? mass : 1;
			switch (mode)
			{
				case ForceMode.Force: a += f / m; break;
				case ForceMode.Acceleration: a += f; break;
				case ForceMode.Impulse: v += f / m; break;
				default: v += f; break;
			}
		}
		internal void Integrate(float dt)
		{
			if (!isKinematic)
			{
				velocity += (accel + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
				velocity *= Mathf.Clamp01(1 - drag * dt);
				if (freezeRotation) angularVelocity = Vector3.zero;
				else
				{
					angularVelocity = (angularVelocity + angAccel * dt) * Mathf.Clamp01(1 - angularDrag * dt);
					float w = angularVelocity.magnitude;
					if (w > maxAngularVelocity) { angularVelocity *= maxAngularVelocity / w; w = maxAngularVelocity; }
					if (w > 1e-6f) rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * rotation;
				}
				position += velocity * dt;
			}
			accel = angAccel = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.gameObject.GetComponent<Rigidbody>(); if (r != null) return r; }
				return null;
			}
		}
		public Bounds bounds { get { Vector3 a, b; Box(out a, out b); return new Bounds((a + b) * 0.5f, b - a); } }
		// Sphere-like colliders give a world centre and radius; boxes return false
		internal virtual bool Sphere(out Vector3 c, out float r) { c = transform.position; r = 0; return true; }
		internal void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c; float r;
			if (Sphere(out c, out r)) { min = c - Vector3.one * r; max = c + Vector3.one * r; return; }
			BoxCollider b = (BoxCollider)this;
			min = Vector3.one * float.MaxValue; max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 h = b.size * 0.5f, p = transform.TransformPoint(b.center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
				min = Vector3.Min(min, p); max = Vector3.Max(max, p);
			}
		}
		internal float Radius(float r) { Vector3 s = transform.lossyScale; return r * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override bool Sphere(out Vector3 c, out float r) { c = transform.TransformPoint(center); r = Radius(radius); return true; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override bool Sphere(out Vector3 c, out float r) { c = Vector3.zero; r = 0; return false; }
		internal Vector3 Closest(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p), h = size * 0.5f;
			l = new Vector3(Mathf.Clamp(l.x, center.x - h.x, center.x + h.x), Mathf.Clamp(l.y, center.y - h.y, center.y + h.y), Mathf.Clamp(l.z, center.z - h.z, center.z + h.z));
			return transform.TransformPoint(l);
		}
	}

	// Moves where told, stopping on ground found below it
	public class CharacterController : Collider
	{
		public Vector3 center, velocity;
		public float radius = 0.5f, height = 2;
		bool grounded;
		public bool isGrounded { get { return grounded; } }
		/// <summary>
		/// A CharacterController is treated as a sphere of radius about its centre, so its height
		/// plays no part in rays, overlaps or blocking, unlike Unity, where it is a capsule.
		/// </summary>
		internal override bool Sphere(out Vector3 c, out float r) { c = transform.TransformPoint(center); r = Radius(radius); return true; }
		/// <summary>
		/// Only ground below the centre is looked for, so walls and ceilings never stop the motion
		/// and Sides or Above is never returned, unlike Unity's Move, which sweeps the capsule and
		/// slides along what it meets.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			grounded = false;
			float half = Radius(height * 0.5f);
			RaycastHit hit;
			if (motion.y <= 0 && Physics.Cast(transform.TransformPoint(center), Vector3.down, out hit, half - motion.y + 0.01f, Physics.DefaultRaycastLayers, this))
			{
				motion.y = Mathf.Min(0, Mathf.Max(motion.y, half - hit.distance));
				grounded = true;
			}
			transform.position += motion;
			if (Time.deltaTime > 0) velocity = motion / Time.deltaTime;
			return grounded ? CollisionFlags.Below : CollisionFlags.None;
		}
	}

	public class Joint : Component
	{
		Rigidbody body;
		internal Vector3 offA, offB;     // this body in the connected body's frame, and the reverse
		internal Quaternion rotA, rotB;
		/// <summary>
		/// The stub never reads anchor or axis; in Unity they place and orient the joint.
		/// </summary>
		public Vector3 anchor, axis = Vector3.right;
		// The offset to hold is taken when the body is connected
		public Rigidbody connectedBody
		{
			get { return body; }
			set
			{
				body = value;
				Rigidbody own = GetComponent<Rigidbody>();
				if (value == null || own == null) return;
				Transform a = own.transform, b = value.transform;
				offA = b.InverseTransformPoint(a.position); rotA = Quaternion.Inverse(b.rotation) * a.rotation;
				offB = a.InverseTransformPoint(b.position); rotB = Quaternion.Inverse(a.rotation) * b.rotation;
			}
		}
		internal virtual bool Holds { get { return true; } }
		internal virtual bool HoldsRotation { get { return true; } }
	}

	public class FixedJoint : Joint { }

	// Holds position when x, y and z motion are Locked; angular limits are not simulated
	public class ConfigurableJoint : Joint
	{
		public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free, yMotion = ConfigurableJointMotion.Free, zMotion = ConfigurableJointMotion.Free,
			angularXMotion = ConfigurableJointMotion.Free, angularYMotion = ConfigurableJointMotion.Free, angularZMotion = ConfigurableJointMotion.Free;
		/// <summary>
		/// The stub stores these limits, the projection settings and configuredInWorldSpace but
		/// never reads them; in Unity they shape how the joint moves.
		/// </summary>
		public SoftJointLimit lowAngularXLimit, highAngularXLimit, angularYLimit;
		public bool configuredInWorldSpace;
		public JointProjectionMode projectionMode;
		public float projectionDistance = 0.1f;
		internal override bool Holds { get { return xMotion == ConfigurableJointMotion.Locked && yMotion == ConfigurableJointMotion.Locked && zMotion == ConfigurableJointMotion.Locked; } }
		// Limited or Locked on every angular axis: the rest pose, which is within the limits, is held
		internal override bool HoldsRotation
		{
			get { return angularXMotion != ConfigurableJointMotion.Free && angularYMotion != ConfigurableJointMotion.Free && angularZMotion != ConfigurableJointMotion.Free; }
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<long> ignored = new HashSet<long>();
		static Dictionary<long, bool> touching = new Dictionary<long, bool>();
		static long Key(Collider a, Collider b) { return a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id; }

		internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); ignored.Clear(); touching.Clear(); }
		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (collider1 == null || collider2 == null) return;
			if (ignore) ignored.Add(Key(collider1, collider2)); else ignored.Remove(Key(collider1, collider2));
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Cast(origin, direction, out hit, distance, layerMask, null);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, out hitInfo, distance, layerMask, null);
		}
		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(ray.origin, ray.direction, distance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray.origin, ray.direction, out hitInfo, distance, layerMask, null);
		}

		/// <summary>
		/// This checks only activeSelf, so a collider under an inactive parent still takes part;
		/// Unity goes by activeInHierarchy.
		/// </summary>
		static bool Usable(Collider c) { return !c.Dead && c.enabled && c.go.activeSelf; }
		// The nearest hit; rays starting inside a collider do not hit it. `self` skips that object's hierarchy and triggers.
		internal static bool Cast(Vector3 o, Vector3 d, out RaycastHit hit, float dist, int mask, Collider self)
		{
			hit = new RaycastHit();
			d = d.normalized;
			if (d == Vector3.zero) return false;
			float best = dist;
			bool got = false;
			foreach (Component k in Engine.comps)
			{
				Collider c = k as Collider;
				if (c == null || !Usable(c) || (mask & (1 << c.go.layer)) == 0) continue;
				if (self != null && (c.isTrigger || ReferenceEquals(c.transform.root, self.transform.root))) continue;
				float t; Vector3 n;
				if (!Intersect(c, o, d, out t, out n) || t > best) continue;
				best = t; got = true;
				hit.point = o + d * t; hit.normal = n; hit.distance = t; hit.collider = c;
			}
			return got;
		}
		static bool Intersect(Collider c, Vector3 o, Vector3 d, out float t, out Vector3 n)
		{
			t = 0; n = Vector3.zero;
			Vector3 ctr; float r;
			if (c.Sphere(out ctr, out r))
			{
				Vector3 oc = o - ctr;
				float b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - r * r, disc = b * b - cc;
				if (cc <= 0 || disc < 0) return false;
				t = -b - (float)Math.Sqrt(disc);
				if (t < 0) return false;
				n = (o + d * t - ctr).normalized;
				return true;
			}
			BoxCollider box = (BoxCollider)c;
			Vector3 lo = box.transform.InverseTransformPoint(o), ld = box.transform.InverseTransformPoint(o + d) - lo, h = box.size * 0.5f;
			float tmin = float.MinValue, tmax = float.MaxValue;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float lo_i = box.center[i] - h[i], hi_i = box.center[i] + h[i];
				if (Mathf.Abs(ld[i]) < 1e-9f) { if (lo[i] < lo_i || lo[i] > hi_i) return false; continue; }
				float t1 = (lo_i - lo[i]) / ld[i], t2 = (hi_i - lo[i]) / ld[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Mathf.Min(tmax, t2);
			}
			if (tmin > tmax || tmin <= 0 || axis < 0) return false;
			t = tmin;
			Vector3 ln = Vector3.zero;
			ln[axis] = ld[axis] > 0 ? -1 : 1;
			n = box.transform.TransformDirection(ln).normalized;
			return true;
		}

		// One fixed step: integrate, hold joints, send overlap messages, then static colliders block bodies
		internal static void Step(float dt)
		{
			Dictionary<Rigidbody, Vector3> start = new Dictionary<Rigidbody, Vector3>(ReferenceEqualityComparer.Instance);
			List<Joint> joints = new List<Joint>();
			List<Collider> cols = new List<Collider>();
			foreach (Component c in Engine.comps.ToArray())
			{
				// As with Usable, only activeSelf is checked, so bodies and colliders under an
				// inactive parent still step, unlike Unity.
				if (c.Dead || !c.go.activeSelf) continue;
				if (c is Rigidbody) { start[(Rigidbody)c] = c.transform.position; ((Rigidbody)c).Integrate(dt); }
				else if (c is Joint) joints.Add((Joint)c);
				else if (c is Collider && ((Collider)c).enabled) cols.Add((Collider)c);
			}
			HoldJoints(joints, start, dt);
			Overlaps(cols);
			Block(cols);
		}

		// A non-trigger collider with no rigidbody is static: a non-kinematic body's non-trigger sphere (every body
		// in the game has one) that overlaps it is moved out along the contact normal, to a hair inside so the
		// contact stays, and loses its velocity into it. A CharacterController keeps its own Move.
		const float Skin = 0.001f;
		/// <summary>
		/// Only a body's sphere-shaped collider is pushed out, so a body whose colliders are all
		/// boxes passes through static walls, unlike Unity.
		/// </summary>
		static void Block(List<Collider> cols)
		{
			List<Collider> walls = cols.FindAll(w => !w.isTrigger && !(w is CharacterController) && w.attachedRigidbody == null);
			foreach (Collider c in cols)
			{
				Rigidbody rb = c.attachedRigidbody;
				if (c.isTrigger || rb == null || rb.isKinematic || !rb.detectCollisions) continue;
				foreach (Collider w in walls)
				{
					Vector3 ctr, wc; float r, wr;
					if (!Usable(c) || !Usable(w) || !c.Sphere(out ctr, out r) || ignored.Contains(Key(c, w))) continue;
					// the nearest point of the wall's surface, and whether the body's centre is inside the wall
					Vector3 s; bool inside;
					if (w.Sphere(out wc, out wr)) { s = wc + (ctr - wc).normalized * wr; inside = (ctr - wc).sqrMagnitude < wr * wr; }
					else s = Surface((BoxCollider)w, ctr, out inside);
					Vector3 n = (inside ? s - ctr : ctr - s).normalized;
					float depth = inside ? (s - ctr).magnitude + r : r - (ctr - s).magnitude;
					if (depth <= Skin) continue;
					rb.transform.position += n * (depth - Skin);
					float into = Vector3.Dot(rb.velocity, n);
					if (into < 0) rb.velocity -= n * into;
				}
			}
		}
		// The point on the box's surface nearest to p, which may be inside it
		static Vector3 Surface(BoxCollider b, Vector3 p, out bool inside)
		{
			Vector3 q = b.Closest(p);
			inside = q == p;
			if (!inside) return q;
			Vector3 l = b.transform.InverseTransformPoint(p);
			float best = float.MaxValue;
			for (int i = 0; i < 6; i++)
			{
				Vector3 f = l;
				f[i / 2] = b.center[i / 2] + b.size[i / 2] * (i % 2 == 0 ? 0.5f : -0.5f);
				Vector3 w = b.transform.TransformPoint(f);
				if ((w - p).sqrMagnitude < best) { best = (w - p).sqrMagnitude; q = w; }
			}
			return q;
		}

		// Each body follows at most one leader: a holding joint makes its own body follow the connected body,
		// or, when its body already follows another, the connected body follows it. Leaders resolve first.
		static void HoldJoints(List<Joint> joints, Dictionary<Rigidbody, Vector3> start, float dt)
		{
			Dictionary<Rigidbody, KeyValuePair<Joint, bool>> lead = new Dictionary<Rigidbody, KeyValuePair<Joint, bool>>(ReferenceEqualityComparer.Instance);
			List<Rigidbody> order = new List<Rigidbody>();
			foreach (Joint j in joints)
			{
				Rigidbody a = j.GetComponent<Rigidbody>(), b = j.connectedBody;
				if (!j.Holds || a == null || b == null || ReferenceEquals(a, b)) continue;
				if (!a.isKinematic && !lead.ContainsKey(a) && !Follows(lead, b, a)) { lead[a] = new KeyValuePair<Joint, bool>(j, false); order.Add(a); }
				else if (!b.isKinematic && !lead.ContainsKey(b) && !Follows(lead, a, b)) { lead[b] = new KeyValuePair<Joint, bool>(j, true); order.Add(b); }
			}
			HashSet<Rigidbody> done = new HashSet<Rigidbody>(ReferenceEqualityComparer.Instance);
			foreach (Rigidbody r in order) Hold(r, lead, done, start, dt);
		}
		static Rigidbody Leader(KeyValuePair<Joint, bool> l) { return l.Value ? l.Key.GetComponent<Rigidbody>() : l.Key.connectedBody; }
		// Does x (transitively) follow y?
		static bool Follows(Dictionary<Rigidbody, KeyValuePair<Joint, bool>> lead, Rigidbody x, Rigidbody y)
		{
			for (int n = 0; x != null && n < 10000; n++)
			{
				if (ReferenceEquals(x, y)) return true;
				KeyValuePair<Joint, bool> l;
				if (!lead.TryGetValue(x, out l)) return false;
				x = Leader(l);
			}
			return false;
		}
		static void Hold(Rigidbody r, Dictionary<Rigidbody, KeyValuePair<Joint, bool>> lead, HashSet<Rigidbody> done, Dictionary<Rigidbody, Vector3> start, float dt)
		{
			KeyValuePair<Joint, bool> l;
			if (!done.Add(r) || !lead.TryGetValue(r, out l)) return;
			Rigidbody leader = Leader(l);
			Hold(leader, lead, done, start, dt);
			Joint j = l.Key;
			Vector3 p = leader.transform.TransformPoint(l.Value ? j.offB : j.offA);
			r.transform.position = p;
			if (j.HoldsRotation) { r.transform.rotation = leader.transform.rotation * (l.Value ? j.rotB : j.rotA); r.angularVelocity = leader.angularVelocity; }
			Vector3 s;
			if (start.TryGetValue(r, out s) && dt > 0) r.velocity = (p - s) / dt;
		}

		struct Shape { public Collider c; public Rigidbody rb; public Vector3 min, max; public bool body; }
		static void Overlaps(List<Collider> cols)
		{
			List<Shape> shapes = new List<Shape>();
			foreach (Collider c in cols)
			{
				Shape s = new Shape { c = c, rb = c.attachedRigidbody };
				if (s.rb != null && !s.rb.detectCollisions) continue;
				s.body = s.rb != null || c is CharacterController;
				c.Box(out s.min, out s.max);
				shapes.Add(s);
			}
			List<KeyValuePair<long, bool>> now = new List<KeyValuePair<long, bool>>();
			Dictionary<long, Collider[]> pairs = new Dictionary<long, Collider[]>();
			for (int i = 0; i < shapes.Count; i++)
				for (int k = i + 1; k < shapes.Count; k++)
				{
					Shape a = shapes[i], b = shapes[k];
					if (a.min.x > b.max.x || b.min.x > a.max.x || a.min.y > b.max.y || b.min.y > a.max.y || a.min.z > b.max.z || b.min.z > a.max.z) continue;
					if (!a.body && !b.body || a.rb != null && ReferenceEquals(a.rb, b.rb)) continue;
					bool trig = a.c.isTrigger || b.c.isTrigger;
					if (!trig && (a.c is CharacterController || b.c is CharacterController || !(a.rb != null && !a.rb.isKinematic || b.rb != null && !b.rb.isKinematic))) continue;
					long key = Key(a.c, b.c);
					if (ignored.Contains(key) || !Touch(a.c, b.c)) continue;
					now.Add(new KeyValuePair<long, bool>(key, trig));
					pairs[key] = new[] { a.c, b.c };
				}
			Dictionary<long, bool> old = touching;
			touching = new Dictionary<long, bool>();
			foreach (KeyValuePair<long, bool> kv in now) touching[kv.Key] = kv.Value;
			foreach (KeyValuePair<long, bool> kv in now)
			{
				bool was;
				string stage = old.TryGetValue(kv.Key, out was) && was == kv.Value ? "Stay" : "Enter";
				Collider a = pairs[kv.Key][0], b = pairs[kv.Key][1];
				if (!Usable(a) || !Usable(b)) continue;
				Message(a, b, kv.Value, stage);
				if (Usable(a) && Usable(b)) Message(b, a, kv.Value, stage);
			}
			foreach (KeyValuePair<long, bool> kv in old)
			{
				if (touching.ContainsKey(kv.Key) && touching[kv.Key] == kv.Value) continue;
				Collider a = null, b = null;
				foreach (Collider c in cols) { if (c.id == (int)(kv.Key >> 32)) a = c; if (c.id == (int)(kv.Key & 0xffffffff)) b = c; }
				// As in Unity, a side that stopped detecting collisions sends no exit
				if (a == null || b == null || !Usable(a) || !Usable(b) || Silent(a) || Silent(b)) continue;
				Message(a, b, kv.Value, "Exit");
				if (Usable(a) && Usable(b)) Message(b, a, kv.Value, "Exit");
			}
		}
		static bool Silent(Collider c) { return c.attachedRigidbody != null && !c.attachedRigidbody.detectCollisions; }
		/// <summary>
		/// Two boxes count as touching whenever their world-aligned bounds overlap, so rotated
		/// boxes can report contact where Unity's exact test would not.
		/// </summary>
		static bool Touch(Collider a, Collider b)
		{
			Vector3 ca, cb; float ra, rb;
			bool sa = a.Sphere(out ca, out ra), sb = b.Sphere(out cb, out rb);
			if (sa && sb) return (ca - cb).sqrMagnitude <= (ra + rb) * (ra + rb);
			if (sa) return (((BoxCollider)b).Closest(ca) - ca).sqrMagnitude <= ra * ra;
			if (sb) return (((BoxCollider)a).Closest(cb) - cb).sqrMagnitude <= rb * rb;
			return true; // two boxes: their world bounds overlap
		}
		// To the collider's object and, if another, its rigidbody's object
		static void Message(Collider self, Collider other, bool trigger, string stage)
		{
			object arg = other;
			Rigidbody mine = self.attachedRigidbody;
			if (!trigger)
			{
				Rigidbody theirs = other.attachedRigidbody;
				Vector3 cs = self.bounds.center;
				Vector3 oc; float orad;
				Vector3 point = other.Sphere(out oc, out orad) ? oc + (cs - oc).normalized * orad : ((BoxCollider)other).Closest(cs);
				arg = new Collision
				{
					collider = other, rigidbody = theirs,
					relativeVelocity = (mine != null ? mine.velocity : Vector3.zero) - (theirs != null ? theirs.velocity : Vector3.zero),
					contacts = new[] { new ContactPoint { point = point, normal = (cs - point).normalized, thisCollider = self } }
				};
			}
			string msg = (trigger ? "OnTrigger" : "OnCollision") + stage;
			Engine.SendToObject(self.go, msg, arg);
			if (mine != null && !ReferenceEquals(mine.go, self.go) && !mine.Dead) Engine.SendToObject(mine.go, msg, arg);
		}
	}
}
