// Stand-in for the Unity engine: the host's insides (scene registry, messages, cloning, coroutines, Invoke, frame loop, levels).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the imitated engine. Static lists hold every GameObject made, the live components,
	/// pending destroys, coroutines and Invoke calls. Frame drives them in order: Start, then fixed
	/// steps with physics, Update, coroutine resumes, Invoke, LateUpdate, destroys, rendering,
	/// OnGUI, end-of-frame coroutines and any pending level load. Messages are found by reflection
	/// and cached per type and name, and a message that returns an IEnumerator is run as a
	/// coroutine. Clone copies a hierarchy and registers the new components only after their fields
	/// are copied and inner references remapped. Reset clears all of this state.
	/// </summary>
	internal sealed class Invocation { public MonoBehaviour owner; public string name; public double at; public float rate; }

	internal static class Engine
	{
		internal static List<GameObject> all = new List<GameObject>();      // every GameObject made, prefab assets too
		internal static List<Component> comps = new List<Component>();      // live components in add order
		internal static List<Component> toAwake = new List<Component>();    // added while a level builder runs
		internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static bool building, makingAsset, cloning, quit;
		internal static string level = "", pendingLevel;
		internal static double time, fixedTime, realTime, dt = 0.02, levelStart, runStart;
		internal static int frame;
		internal static bool inFixed;
		internal static float timeScale = 1;
		const double Eps = 1e-6;

		internal static void Print(string line) { if (EngineHost.Out != null) EngineHost.Out.WriteLine(line); }
		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Print("[error] " + e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : ""));
		}

		internal static void Reset()
		{
			foreach (GameObject g in all) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
			all.Clear(); comps.Clear(); toAwake.Clear(); destroys.Clear(); routines.Clear(); invokes.Clear(); levels.Clear();
			building = makingAsset = cloning = quit = inFixed = false;
			level = ""; pendingLevel = null;
			time = fixedTime = realTime = levelStart = runStart = 0; dt = 0.02; frame = 0; timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Input.Reset(); PlayerPrefs.Reset(); Physics.Reset();
			Random.Reset(); // also resets the media statics
		}

		// ---- types and messages
		static Dictionary<string, Type> types = new Dictionary<string, Type>();
		internal static Type FindType(string name)
		{
			Type t;
			if (types.TryGetValue(name, out t)) return t;
			t = typeof(Object).Assembly.GetType("UnityEngine." + name);
			if (t == null)
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					try { foreach (Type k in a.GetTypes()) if ((k.Name == name || k.FullName == name) && typeof(Component).IsAssignableFrom(k)) { t = k; break; } }
					catch (ReflectionTypeLoadException) { }
					if (t != null) break;
				}
			if (t == null) Debug.LogError("Can't find the component class '" + name + "'");
			return types[name] = t;
		}

		static Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		// [no-argument method, one-argument method] of that name (public or not, base classes too), most derived first
		static MethodInfo[] Methods(Type t, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!cache.TryGetValue(t, out byName)) cache[t] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found)) return found;
			found = new MethodInfo[2];
			const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type k = t; k != null && k != typeof(object); k = k.BaseType)
				foreach (MethodInfo m in k.GetMethods(F))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && n <= 1 && found[n] == null) found[n] = m;
				}
			return byName[name] = found;
		}
		internal static MethodInfo Pick(Type t, string name, bool hasArg)
		{
			MethodInfo[] ms = Methods(t, name);
			return hasArg ? ms[1] ?? ms[0] : ms[0] ?? ms[1];
		}
		internal static object Call(Component c, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new object[] { arg != null || !pt.IsValueType ? arg : Activator.CreateInstance(pt) };
			}
			try { return m.Invoke(c, args); }
			catch (Exception e) { Report(e); return null; }
		}
		// Calls the message on that component if it has it; one returning IEnumerator runs as a coroutine
		internal static bool Send(Component c, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = Pick(c.GetType(), name, hasArg);
			if (m == null) return false;
			IEnumerator e = Call(c, m, arg) as IEnumerator;
			if (e != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, e, name);
			return true;
		}
		static bool Runs(Component c)
		{
			return c.awoken && c.started && !c.Dead && c.go.activeSelf && (!(c is Behaviour) || ((Behaviour)c).on);
		}
		internal static void CallAll(string name)
		{
			foreach (Component c in comps.ToArray()) if (Runs(c)) Send(c, name);
		}
		internal static void SendToObject(GameObject g, string name, object arg = null)
		{
			foreach (Component c in g.comps.ToArray()) if (c.awoken && !c.Dead) Send(c, name, arg, arg != null);
		}

		// ---- components and life cycle
		internal static Component AddComponent(GameObject g, Type t)
		{
			if (t == null) return null;
			Component c = (Component)Activator.CreateInstance(t, true);
			c.go = g;
			g.comps.Add(c);
			if (!g.asset && !cloning) Register(c);
			return c;
		}
		static void Register(Component c)
		{
			comps.Add(c);
			if (building) toAwake.Add(c); else Wake(c);
		}
		// Awake (then OnEnable) once its object is active
		static void Wake(Component c)
		{
			if (c.awoken || c.Dead || c.go.asset || !c.go.activeSelf) return;
			c.awoken = true;
			Send(c, "Awake");
			if (c is Behaviour && ((Behaviour)c).on && !c.Dead) Send(c, "OnEnable");
		}
		internal static void SetActive(GameObject g, bool v)
		{
			if (g.activeSelf == v) return;
			g.activeSelf = v;
			if (g.asset || g.destroyed) return;
			foreach (Component c in g.comps.ToArray())
			{
				if (v) { if (!c.awoken) { if (!building) Wake(c); } else if (c is Behaviour && ((Behaviour)c).on) Send(c, "OnEnable"); }
				else
				{
					if (c.awoken && c is Behaviour && ((Behaviour)c).on) Send(c, "OnDisable");
					if (c is MonoBehaviour) StopRoutines((MonoBehaviour)c, null);
				}
			}
		}
		internal static void SetEnabled(Behaviour b, bool v)
		{
			if (b.on == v) return;
			b.on = v;
			if (b.awoken && !b.Dead && b.go.activeSelf) Send(b, v ? "OnEnable" : "OnDisable");
		}
		internal static void MakeAsset(GameObject g)
		{
			g.asset = true;
			foreach (Component c in g.comps) { comps.Remove(c); toAwake.Remove(c); }
			foreach (Transform t in g.transform) MakeAsset(t.go);
		}
		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			GameObject g = o as GameObject;
			// An asset is skipped here without any message, whereas Unity logs an error when asked
			// to destroy an asset.
			if ((g ?? (o is Component ? ((Component)o).go : null))?.asset == true) return; // assets are not destroyed
			if (g != null)
			{
				foreach (Component c in g.comps.ToArray()) if (!(c is Transform)) Kill(c);
				foreach (Transform t in g.transform) DestroyNow(t.go);
				if (g.transform.parent != null) g.transform.parent.kids.Remove(g.transform);
				g.destroyed = true;
				g.transform.destroyed = true;
				comps.Remove(g.transform);
				all.Remove(g);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (o is Component) Kill((Component)o);
			else o.destroyed = true;
		}
		static void Kill(Component c)
		{
			if (c.destroyed) return;
			if (c.awoken && !c.go.asset)
			{
				if (c.go.activeSelf && c is Behaviour && ((Behaviour)c).on) Send(c, "OnDisable");
				Send(c, "OnDestroy");
			}
			c.destroyed = true;
			c.go.comps.Remove(c);
			comps.Remove(c);
			toAwake.Remove(c);
			if (c is MonoBehaviour) { StopRoutines((MonoBehaviour)c, null); invokes.RemoveAll(i => i.owner == c); }
		}
		static void RunDestroys()
		{
			for (int i = 0; i < destroys.Count; i++)
				if (destroys[i].Value <= time + Eps) { Object o = destroys[i].Key; destroys.RemoveAt(i--); DestroyNow(o); }
		}

		// ---- Instantiate: the hierarchy, components by constructor, serialized fields copied, inner references remapped
		internal static Object Clone(Object orig, bool place, Vector3 pos, Quaternion rot)
		{
			if (Object.IsNull(orig)) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = orig as GameObject ?? (orig is Component ? ((Component)orig).go : null);
			if (src == null) return orig.ShallowCopy();
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> made = new List<Component>();
			bool asset = makingAsset;
			GameObject root;
			makingAsset = false; cloning = true;
			try
			{
				root = CloneTree(src, null, map, made);
				foreach (KeyValuePair<object, object> kv in map)
				{
					Component from = kv.Key as Component;
					if (from == null || from is Transform) continue;
					CopyFields(from, kv.Value, from.GetType(), from.GetType().Assembly == typeof(Object).Assembly, map, 0);
					if (from is Behaviour) ((Behaviour)kv.Value).on = ((Behaviour)from).on;
				}
			}
			finally { makingAsset = asset; cloning = false; }
			root.name = src.name + "(Clone)";
			root.transform.position = place ? pos : src.transform.position;
			root.transform.rotation = place ? rot : src.transform.rotation;
			foreach (Component c in made) Register(c);
			return orig is GameObject ? root : (Object)map[orig];
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> made)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag; g.layer = src.layer; g.activeSelf = src.activeSelf; g.hideFlags = src.hideFlags;
			Transform t = g.transform, st = src.transform;
			if (parent != null) t.Link(parent);
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[src] = g; map[st] = t;
			made.Add(t);
			foreach (Component c in src.comps)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = AddComponent(g, c.GetType());
				map[c] = n;
				made.Add(n);
			}
			foreach (Transform k in st) CloneTree(k.go, t, map, made);
			return g;
		}
		static readonly HashSet<Type> baseTypes = new HashSet<Type> { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
		// Scripts: public non-[NonSerialized] and [SerializeField] fields; built-in stand-ins (all=true): every field
		static void CopyFields(object from, object to, Type type, bool all, Dictionary<object, object> map, int depth)
		{
			const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type k = type; k != null && !baseTypes.Contains(k); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(F))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					if (!all && !(f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) && !f.IsDefined(typeof(SerializeField), false)) continue;
					object v;
					if (CopyValue(f.GetValue(from), f.FieldType, all, map, depth, out v)) f.SetValue(to, v);
				}
		}
		static bool CopyValue(object v, Type ft, bool all, Dictionary<object, object> map, int depth, out object r)
		{
			r = v;
			if (!all && !Serializable(ft)) return false;
			if (v == null && !all && depth < 7 && !typeof(Object).IsAssignableFrom(ft))
			{
				// Unity's serializer never leaves these null
				if (ft.IsArray) r = Array.CreateInstance(ft.GetElementType(), 0);
				else if (ft == typeof(string)) r = "";
				else if (!ft.IsValueType && !ft.IsAbstract) r = New(ft);
				return true;
			}
			if (v == null) return true;
			if (v is Object) { object m; if (map.TryGetValue(v, out m)) r = m; return true; }
			Type vt = v.GetType();
			if (vt.IsValueType || v is string) return true;
			if (depth > 8) return all;
			if (v is Array)
			{
				Array a = (Array)v, n = Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; if (CopyValue(a.GetValue(i), vt.GetElementType(), all, map, depth + 1, out e)) n.SetValue(e, i); }
				r = n;
				return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(vt);
				Type et = vt.GetGenericArguments()[0];
				foreach (object x in (IList)v) { object e; n.Add(CopyValue(x, et, all, map, depth + 1, out e) ? e : null); }
				r = n;
				return true;
			}
			if (Serializable(vt))
			{
				object n = New(vt);
				CopyFields(v, n, vt, all, map, depth + 1);
				r = n;
				return true;
			}
			return all;
		}
		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}
		// Types Unity would serialize by value: [Serializable] game classes and the engine's own plain classes
		static bool Serializable(Type t)
		{
			if (t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return true;
			if (t.Assembly == typeof(object).Assembly || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(Object).Assembly;
		}

		// ---- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e, string name)
		{
			Coroutine co = new Coroutine { owner = owner, name = name };
			if (owner.Dead || !owner.go.activeSelf)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(e);
			routines.Add(co);
			Step(co);
			return co;
		}
		// Runs the coroutine to its next yield and notes what it waits for
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				if (co.owner.Dead || !co.owner.go.activeSelf) { Finish(co); return; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Report(ex); Finish(co); return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				co.frame = frame + 1;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				Coroutine other = y as Coroutine;
				if (other != null) { if (other.done) continue; co.mode = 4; other.waiters.Add(co); return; }
				if (y is WaitForSeconds) { co.mode = 1; co.until = (inFixed ? fixedTime : time) + ((WaitForSeconds)y).s; }
				else co.mode = y is WaitForFixedUpdate ? 2 : y is WaitForEndOfFrame ? 3 : 0;
				return;
			}
		}
		static void Finish(Coroutine co)
		{
			co.done = true;
			routines.Remove(co);
			foreach (Coroutine w in co.waiters.ToArray()) if (!w.done) Step(w);
			co.waiters.Clear();
		}
		internal static void StopRoutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in routines.ToArray())
				if (co.owner == owner && (name == null || co.name == name)) Finish(co);
		}
		static void Resume(int mode)
		{
			foreach (Coroutine co in routines.ToArray())
			{
				if (co.done || co.mode != mode) continue;
				if (mode <= 1 && frame < co.frame) continue;
				if (mode == 1 && time < co.until - Eps) continue;
				Step(co);
			}
		}

		// ---- Invoke / InvokeRepeating, in game time
		internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float rate)
		{
			invokes.Add(new Invocation { owner = owner, name = name, at = time + delay, rate = rate });
		}
		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
				for (int guard = 0; guard < 100 && invokes.Contains(inv) && time >= inv.at - Eps; guard++)
				{
					if (inv.owner.Dead) { invokes.Remove(inv); break; }
					if (inv.rate < 0) invokes.Remove(inv);
					else inv.at = inv.rate > 0 ? inv.at + inv.rate : time + Eps * 2;
					Send(inv.owner, inv.name);
				}
		}

		// ---- frames and levels
		internal static void LoadLevelNow(string name)
		{
			Action build;
			if (!levels.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered."); return; }
			foreach (GameObject g in all.ToArray())
				if (g.Live && (object)g.transform.parent == null && !g.keep && (g.hideFlags & HideFlags.DontSave) == 0) DestroyNow(g);
			Print("[level] " + name);
			level = name;
			levelStart = time;
			building = true;
			try { build(); }
			catch (Exception e) { Report(e); }
			finally { building = false; }
			Component[] wake = toAwake.ToArray();
			toAwake.Clear();
			foreach (Component c in wake) Wake(c);
			RunDestroys();
		}
		// Start before a component's first FixedUpdate, physics message or Update
		static void RunStarts()
		{
			foreach (Component c in comps.ToArray())
				if (!c.started && c.awoken && !c.Dead && c.go.activeSelf && (!(c is Behaviour) || ((Behaviour)c).on))
				{
					c.started = true;
					Send(c, "Start");
				}
		}
		internal static void Frame()
		{
			// Game time advances by a fixed 0.02 seconds times timeScale per frame, and real time
			// by 0.02 seconds, whereas Unity measures the actual duration of each frame.
			dt = 0.02 * timeScale;
			Input.Tick();
			if (quit) return;
			while (fixedTime <= time + Eps)
			{
				RunStarts();
				inFixed = true;
				CallAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Resume(2);
				inFixed = false;
				fixedTime += Time.fixedDeltaTime;
			}
			RunStarts();
			CallAll("Update");
			Resume(0);
			Resume(1);
			RunInvokes();
			CallAll("LateUpdate");
			RunDestroys(); // as Unity: destroyed before rendering and OnGUI
			Camera.RenderAll();
			GUI.BeginFrame();
			foreach (Component c in comps.ToArray())
				if (Runs(c) && Pick(c.GetType(), "OnGUI", false) != null)
				{
					GUI.BeginCall(); // resets the GUI state, as Unity does before each script's OnGUI
					Send(c, "OnGUI");
				}
			Resume(3);
			RunDestroys();
			if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; LoadLevelNow(l); }
			frame++;
			realTime += 0.02;
			time += dt;
		}
	}
}
