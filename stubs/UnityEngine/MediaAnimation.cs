// Stand-in for the Unity engine: legacy animation. Playing states advance in game time; clip events are sent by
// SendMessage when passed; Transform position/scale curves set by SetCurve are applied.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationEvent
	{
		public string functionName = "";
		public float time;
	}

	public class AnimationClip : Object
	{
		float len;
		internal List<AnimationEvent> evs = new List<AnimationEvent>();
		internal List<KeyValuePair<string, AnimationCurve>> curves = new List<KeyValuePair<string, AnimationCurve>>();
		public WrapMode wrapMode;
		public AnimationClip() { }
		public AnimationClip(string name, float length) { this.name = name; len = length; }
		// The given length, or the end of its last curve
		public float length
		{
			get
			{
				float l = len;
				foreach (var c in curves) if (c.Value.length > 0) l = Math.Max(l, c.Value.keys[c.Value.length - 1].time);
				return l;
			}
		}
		public AnimationEvent[] events { get { return evs.ToArray(); } set { evs = new List<AnimationEvent>(value); } }
		public void AddEvent(AnimationEvent e) { evs.Add(e); }
		// Only Transform m_LocalPosition.x/y/z and m_LocalScale.x/y/z curves act here
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			curves.RemoveAll(c => c.Key == relativePath + "|" + propertyName);
			if (curve != null) curves.Add(new KeyValuePair<string, AnimationCurve>(relativePath + "|" + propertyName, curve));
		}
	}

	public class AnimationState
	{
		internal Animation anim;
		public AnimationClip clip;
		public string name;
		public float time, speed = 1, weight;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public float length { get { return clip != null ? clip.length : 0; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
		internal AnimationState CopyFor(Animation a)
		{
			AnimationState s = (AnimationState)MemberwiseClone();
			s.anim = a;
			return s;
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		List<AnimationState> states = new List<AnimationState>();

		// This component's own states (a clone gets copies)
		List<AnimationState> S
		{
			get
			{
				if (clip != null && !states.Exists(s => s.clip == clip)) states = new List<AnimationState>(states) { new AnimationState { anim = this, clip = clip, name = clip.name } };
				if (states.Exists(s => s.anim != this)) states = states.ConvertAll(s => s.CopyFor(this));
				return states;
			}
		}
		public AnimationState this[string name] { get { return S.Find(s => s.name == name); } }
		public bool isPlaying { get { return S.Exists(s => s.enabled); } }
		public void AddClip(AnimationClip c, string name)
		{
			S.RemoveAll(s => s.name == name);
			S.Add(new AnimationState { anim = this, clip = c, name = name });
		}

		public bool Play() { return clip != null && Play(S.Find(s => s.clip == clip).name); }
		// Stops the other states of its layer
		public bool Play(string name)
		{
			AnimationState st = this[name];
			if (st == null) return false;
			foreach (AnimationState s in S)
				if (s != st && s.layer == st.layer) StopState(s);
			Begin(st, 1);
			return true;
		}
		void Begin(AnimationState st, float w) { st.enabled = true; st.weight = w; }
		// No blending here: the cross-faded state takes over at once
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Blend(string name) { Blend(name, 1, 0.3f); }
		public void Blend(string name, float targetWeight) { Blend(name, targetWeight, 0.3f); }
		/// <summary>
		/// The fade length is ignored and the weight is set to the target at once, whereas Unity
		/// ramps the weight toward it over fadeLength seconds.
		/// </summary>
		public void Blend(string name, float targetWeight, float fadeLength) { AnimationState s = this[name]; if (s != null) Begin(s, targetWeight); }
		static void StopState(AnimationState s) { s.enabled = false; s.time = 0; s.weight = 0; }
		public void Stop() { foreach (AnimationState s in S) StopState(s); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) StopState(s); }
		public void Rewind() { foreach (AnimationState s in S) s.time = 0; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0; }

		void Start() { if (playAutomatically && clip != null) Play(); }
		void Update()
		{
			foreach (AnimationState s in S.ToArray())
			{
				if (!s.enabled) continue;
				float len = s.length;
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode != WrapMode.Default ? wrapMode : s.clip != null ? s.clip.wrapMode : WrapMode.Default;
				float from = s.time, to = from + Time.deltaTime * s.speed;
				s.time = to;
				Events(s, from, to, len, w == WrapMode.Loop || w == WrapMode.PingPong);
				if (len <= 0) { if (w != WrapMode.ClampForever) StopState(s); continue; }
				// PingPong wraps forward here exactly like Loop, so time restarts at zero after
				// each pass; in Unity a PingPong state plays backwards on every second pass.
				if (w == WrapMode.Loop || w == WrapMode.PingPong) { Apply(s); s.time = Mathf.Repeat(to, len); }
				else if (to >= len)
				{
					s.time = len; Apply(s);
					if (w != WrapMode.ClampForever) StopState(s);
				}
				else Apply(s);
			}
		}
		// Sends the events whose time lies in (from, to], counting loops
		void Events(AnimationState s, float from, float to, float len, bool loops)
		{
			if (s.clip == null || s.clip.evs.Count == 0 || to <= from) return;
			foreach (AnimationEvent e in s.clip.evs.ToArray())
			{
				float t = e.time;
				if (loops && len > 0) t += Mathf.Floor((from - e.time) / len + 1) * len;
				for (; t <= to && (t > from || (from == 0 && t == 0)); t += len)
				{
					gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
					if (!loops || len <= 0) break;
				}
			}
		}
		// Transform curves at the state's time
		void Apply(AnimationState s)
		{
			if (s.clip == null) return;
			// Weights play no part: each enabled state writes its curve values outright, and the
			// state visited last in the list wins, where Unity blends the states by weight.
			foreach (var c in s.clip.curves)
			{
				string[] k = c.Key.Split('|');
				Transform t = k[0] == "" ? transform : transform.Find(k[0]);
				if (t == null) continue;
				float v = c.Value.Evaluate(s.time);
				string p = k[1];
				int i = p.EndsWith(".x") ? 0 : p.EndsWith(".y") ? 1 : 2;
				if (p.StartsWith("m_LocalPosition")) { Vector3 l = t.localPosition; l[i] = v; t.localPosition = l; }
				else if (p.StartsWith("m_LocalScale")) { Vector3 l = t.localScale; l[i] = v; t.localScale = l; }
			}
		}
	}
}
