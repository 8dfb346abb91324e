// Stand-in for the Unity engine: legacy Animation (a table of named states whose time and weight run each frame),
// AnimationState, AnimationClip with its AnimationEvents, and their enums. A playing state that passes an event's time
// (again on each loop) sends the event's function to the GameObject; poses are not applied.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		readonly List<AnimationEvent> list = new List<AnimationEvent>();
		// Kept in time order.
		public AnimationEvent[] events { get => list.ToArray(); set { list.Clear(); foreach (var e in value) AddEvent(e); } }
		public void AddEvent(AnimationEvent evt) => list.Insert(list.FindLastIndex(e => e.time <= evt.time) + 1, evt);
	}

	public class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; } = "";
		public int intParameter { get; set; }
		public float floatParameter { get; set; }
		public string stringParameter { get; set; } = "";
		public Object objectReferenceParameter { get; set; }
	}

	public class AnimationState
	{
		internal float target = -1f, rate;
		internal bool stopAtZero;
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length => clip.length;
		public float normalizedTime { get => length > 0f ? time / length : 0f; set => time = value * length; }
		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }
		public void RemoveMixingTransform(Transform mix) { }
		internal AnimationState Copy() => (AnimationState)MemberwiseClone();
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		static readonly List<Animation> all = new List<Animation>();
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }

		[ModuleInitializer]
		internal static void Init()
		{
			EngineEvents.AfterUpdate += () => { float dt = Time.deltaTime; foreach (var a in all.ToArray()) if (a.enabled && !a.destroyed && a.gameObject.activeCached) a.Tick(dt); };
			EngineEvents.Reset += all.Clear;
		}
		internal override void OnAddedInternal() => all.Add(this);
		internal override void OnDestroyInternal() => all.Remove(this);
		internal override void AfterClone(Dictionary<Object, Object> map)
		{
			var old = states; states = new List<AnimationState>();
			foreach (var s in old) states.Add(s.Copy());
		}

		AnimationState Find(string name) { foreach (var s in states) if (s.name == name) return s; return null; }
		// A name first used without a clip gets a clip of 1 s.
		public AnimationState this[string name] => string.IsNullOrEmpty(name) ? null : Find(name) ?? Add(new AnimationClip { name = name }, name);
		AnimationState Add(AnimationClip c, string name) { var s = new AnimationState { name = name, clip = c }; states.Add(s); return s; }
		public void AddClip(AnimationClip clip, string newName) { var s = Find(newName); if (s == null) Add(clip, newName); else s.clip = clip; }
		public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();

		public bool IsPlaying(string name) => Find(name) is AnimationState s && s.enabled;
		public bool isPlaying => states.Exists(s => s.enabled);
		public bool Play() => clip != null && Play(clip.name);
		public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
		public bool Play(string animation, PlayMode mode)
		{
			var s = this[animation];
			if (s == null) return false;
			foreach (var o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) Stop(o);
			s.enabled = true; s.weight = 1f; s.target = -1f;
			return true;
		}
		public void CrossFade(string animation) => CrossFade(animation, 0.3f, PlayMode.StopSameLayer);
		public void CrossFade(string animation, float fadeLength) => CrossFade(animation, fadeLength, PlayMode.StopSameLayer);
		// Fades the state in and the others of its layer (or all) out; those stop when faded out.
		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			var s = this[animation];
			if (s == null) return;
			foreach (var o in states) if (o != s && o.enabled && (mode == PlayMode.StopAll || o.layer == s.layer)) Fade(o, 0f, fadeLength, true);
			s.enabled = true;
			Fade(s, 1f, fadeLength, false);
		}
		public void Blend(string animation) => Blend(animation, 1f, 0.3f);
		public void Blend(string animation, float targetWeight) => Blend(animation, targetWeight, 0.3f);
		// Fades one state towards a weight; the others are untouched and a state blended out keeps running.
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			var s = this[animation];
			if (s == null || (!s.enabled && targetWeight <= 0f)) return;
			s.enabled = true;
			Fade(s, targetWeight, fadeLength, false);
		}
		void Fade(AnimationState s, float w, float len, bool stop)
		{
			s.stopAtZero = stop;
			if (len > 0f) { s.target = w; s.rate = 1f / len; return; }
			s.weight = w; s.target = -1f;
			if (stop && w <= 0f) Stop(s);
		}
		public void Stop() { foreach (var s in states) Stop(s); }
		public void Stop(string name) { var s = Find(name); if (s != null) Stop(s); }
		static void Stop(AnimationState s) { s.enabled = false; s.time = 0f; s.weight = 0f; s.target = -1f; }
		public void Rewind(string name) { var s = Find(name); if (s != null) s.time = 0f; }
		public void SyncLayer(int layer) { }

		// Time runs by speed; a clip that neither loops nor clamps stops at its end, after the events up to it.
		void Tick(float dt)
		{
			foreach (var s in states.ToArray())
			{
				if (!s.enabled) continue;
				if (s.target >= 0f)
				{
					s.weight = Mathf.MoveTowards(s.weight, s.target, s.rate * dt);
					if (s.weight == s.target) { s.target = -1f; if (s.weight <= 0f && s.stopAtZero) { Stop(s); continue; } }
				}
				float from = s.time;
				s.time += dt * s.speed;
				var m = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode;
				Fire(s.clip, from, s.time, m == WrapMode.Loop || m == WrapMode.PingPong);
				if ((m == WrapMode.Once || m == WrapMode.Default) && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f)) Stop(s);
			}
		}

		// The events whose time lies in (from, to] (an event at 0 also when the state starts there), on each loop's pass.
		void Fire(AnimationClip c, float from, float to, bool loops)
		{
			var evs = c.events;
			if (evs.Length == 0 || to <= from) return;
			int last = loops && c.length > 0f ? (int)(to / c.length) : 0;
			for (int k = loops && c.length > 0f ? (int)(from / c.length) : 0; k <= last; k++)
				foreach (var e in evs)
				{
					float t = e.time + k * c.length;
					if ((from < t || (t == 0f && from == 0f)) && t <= to) Send(e);
				}
		}
		// To each script on this GameObject with the function, the parameter its one argument takes, as the engine sends it.
		void Send(AnimationEvent e)
		{
			System.Func<System.Type, object> arg = pt => pt == typeof(int) ? e.intParameter : pt == typeof(float) ? e.floatParameter
				: pt == typeof(string) ? e.stringParameter : pt == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
			if (!EngineCore.Send(new[] { gameObject }, e.functionName, false, arg))
				Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver!");
		}
	}
}
