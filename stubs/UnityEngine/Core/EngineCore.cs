// Stand-in for the Unity engine: the player's inner loop (scene lists, lifecycle, messages, coroutines,
// Instantiate with the serializer's copy rules, Destroy, level loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Runs one simulated player frame per Frame call, in a fixed order: starts, the fixed-step
	/// loop, Update, coroutines, invokes, LateUpdate, OnGUI, end-of-frame coroutines, destroys,
	/// then a pending level load. Game time advances by Driver.step times Time.timeScale on every
	/// frame, whereas Unity measures how long each real frame took.
	/// </summary>
	internal static class EngineCore
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<(Object o, double at)> destroys = new List<(Object, double)>();
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>(), placeholders = new Dictionary<string, Object>();
		internal static double time, realtime, levelTime, fixedTime, dt;
		internal static int frame;
		internal static long fixedCount;
		internal static bool inFixed, inEndOfFrame, inFixedResume;
		internal static string level = "";
		internal static int levelIndex;
		static string pendingLevel;
		static int pendingIndex;
		static bool pendingAdditive;
		static AsyncOperation pendingOp;
		static readonly Assembly engine = typeof(Object).Assembly;
		const double Eps = 1e-6;

		internal class Invocation { public MonoBehaviour owner; public string method; public double at; public float rate; }

		// ---- log ----
		internal static void Write(string line) { lock (Driver.log) Driver.log.Add(line); if (Driver.echo) Console.WriteLine(line); }
		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static MethodInfo FindMethod(Type t, string name, int argc)
		{
			if (methods.TryGetValue((t, name, argc), out var m)) return m;
			for (var x = t; m == null && x != null && x != typeof(MonoBehaviour) && x != typeof(object); x = x.BaseType)
				foreach (var mi in x.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (mi.Name == name && !mi.ContainsGenericParameters && mi.GetParameters().Length == argc) { m = mi; break; }
			return methods[(t, name, argc)] = m;
		}
		internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args, bool coroutine)
		{
			try
			{
				var r = m.Invoke(m.IsStatic ? null : mb, args);
				if (coroutine && r is IEnumerator e) StartCoroutine(mb, e, m.Name);
				return r;
			}
			catch (Exception e) { LogException(e); return null; }
		}
		internal static void Message(MonoBehaviour mb, string name) { var m = FindMethod(mb.GetType(), name, 0); if (m != null) Call(mb, m, null, true); }
		internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			if (!Send(targets, name, value != null, _ => value) && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}
		// To every live script of the active targets with the method (one taking an argument first when there is one to
		// give), with the argument that `arg` gives for the method's parameter type; false when none had the method.
		internal static bool Send(IEnumerable<GameObject> targets, string name, bool hasArg, Func<Type, object> arg)
		{
			bool any = false;
			foreach (var g in targets)
			{
				if (!g.activeInHierarchy) continue;
				foreach (var c in g.comps.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					var t = mb.GetType();
					var m = hasArg ? FindMethod(t, name, 1) ?? FindMethod(t, name, 0) : FindMethod(t, name, 0) ?? FindMethod(t, name, 1);
					if (m == null) continue;
					any = true;
					var p = m.GetParameters();
					Call(mb, m, p.Length == 0 ? null : new[] { arg(p[0].ParameterType) }, true);
				}
			}
			return any;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
		{
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = mb, routine = routine, method = method };
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static Coroutine StartCoroutine(MonoBehaviour mb, string name, object value, bool hasArg)
		{
			var t = mb.GetType();
			var m = hasArg ? FindMethod(t, name, 1) : FindMethod(t, name, 0) ?? FindMethod(t, name, 1);	// a value for a coroutine that takes none is refused
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
			if (!mb.gameObject.activeInHierarchy) return StartCoroutine(mb, (IEnumerator)null, name);
			object r;
			try { r = m.Invoke(m.IsStatic ? null : mb, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (Exception e) { LogException(e); return null; }
			return r is IEnumerator e2 ? StartCoroutine(mb, e2, name) : null;
		}
		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (var c in coroutines) if (ReferenceEquals(c.owner, mb) && !c.done && which(c)) c.done = true;
		}
		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); } catch (Exception e) { LogException(e); more = false; }
			if (c.done) return;
			if (!more) { Finish(c); return; }
			c.on = null;
			switch (c.routine.Current)
			{
				case WaitForSeconds w: c.kind = 1; c.until = time + w.seconds; break;
				case WaitForEndOfFrame _: c.kind = 2; c.mark = inEndOfFrame ? frame : frame - 1; break;
				case WaitForFixedUpdate _: c.kind = 3; c.mark = inFixedResume ? fixedCount : fixedCount - 1; break;
				case Coroutine n: c.kind = 4; c.on = n; n.waiter = c; break;
				case IYieldWait w: c.kind = 5; c.on = w; break;
				default: c.kind = 0; c.mark = frame; break;
			}
		}
		static void Finish(Coroutine c)
		{
			c.done = true;
			var w = c.waiter;
			if (w != null && !w.done && w.on == c) Advance(w);
		}
		static void RunCoroutines(int phase)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done) continue;
				bool ready = phase == 0 ? (c.kind == 0 && frame > c.mark) || (c.kind == 1 && time + Eps >= c.until)
						|| (c.kind == 4 && ((Coroutine)c.on).done) || (c.kind == 5 && !((IYieldWait)c.on).KeepWaiting)
					: phase == 2 ? c.kind == 2 && frame > c.mark : c.kind == 3 && fixedCount > c.mark;
				if (ready) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}
		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (time + Eps < i.at || !invokes.Contains(i)) continue;
				if (i.rate < 0 || i.owner.destroyed) invokes.Remove(i); else i.at += i.rate;
				if (i.owner.destroyed) continue;
				var m = FindMethod(i.owner.GetType(), i.method, 0);
				if (m == null) { invokes.Remove(i); Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called."); }
				else Call(i.owner, m, null, false);
			}
		}

		// ---- lifecycle ----
		internal static Component AddComponent(GameObject g, Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var r in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (r != null && !r.IsAbstract && g.GetComponent(r) == null) AddComponent(g, r);
			var c = (Component)Activator.CreateInstance(type, true);
			Defaults(c, 0);
			g.Attach(c);
			if (c is MonoBehaviour mb && g.inScene) behaviours.Add(mb);
			Added(c);
			if (g.activeCached) Activate(c);
			return c;
		}
		static void Added(Component c) { try { c.OnAddedInternal(); } catch (Exception e) { LogException(e); } }
		static void Activate(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; toStart.Add(mb); Message(mb, "Awake"); }
			if (mb.m_enabled && !mb.destroyed && mb.gameObject.activeCached) Message(mb, "OnEnable");
		}
		static void Deactivate(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			StopCoroutines(mb, _ => true);
			if (mb.awoken && mb.m_enabled) Message(mb, "OnDisable");
		}
		// Called after an active flag or a parent changed: Awake/OnEnable or OnDisable where the hierarchy state flipped.
		internal static void Refresh(GameObject g)
		{
			bool now = g.activeInHierarchy;
			if (now != g.activeCached)
			{
				g.activeCached = now;
				foreach (var c in g.comps.ToArray()) if (now) Activate(c); else Deactivate(c);
			}
			foreach (var ch in g.transform.children.ToArray()) Refresh(ch.gameObject);
		}
		internal static void Subtree(GameObject g, List<GameObject> l) { l.Add(g); foreach (var ch in g.transform.children) Subtree(ch.gameObject, l); }
		static void RunStarts()
		{
			int pass = 0;
			for (bool any = true; any && pass++ < 10;)
			{
				any = false;
				foreach (var mb in toStart.ToArray())
				{
					if (mb.destroyed) { toStart.Remove(mb); continue; }
					if (!mb.m_enabled || !mb.gameObject.activeCached) continue;
					toStart.Remove(mb); mb.started = true; any = true;
					Message(mb, "Start");
				}
			}
		}
		static void RunPhase(string name)
		{
			foreach (var mb in behaviours.ToArray())
				if (mb.started && mb.m_enabled && !mb.destroyed && mb.gameObject.activeCached)
				{
					if (name == "OnGUI") GUI.ResetState();
					Message(mb, name);
				}
		}

		// ---- destroy ----
		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			if (o is GameObject g)
			{
				var all = new List<GameObject>();
				Subtree(g, all);
				foreach (var x in all) if (x.activeCached) foreach (var c in x.comps.ToArray()) Deactivate(c);
				foreach (var x in all) foreach (var c in x.comps.ToArray()) if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Message(mb, "OnDestroy");
				foreach (var x in all) { foreach (var c in x.comps.ToArray()) Kill(c); x.destroyed = true; x.activeCached = false; }
				g.transform.DetachRaw();
				objects.RemoveAll(x => x.destroyed);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c)
			{
				if (c.gameObject.activeCached) Deactivate(c);
				if (c is MonoBehaviour mb && mb.awoken) Message(mb, "OnDestroy");
				Kill(c);
				c.gameObject.comps.Remove(c);
			}
			else o.destroyed = true;
		}
		static void Kill(Component c)
		{
			if (c.destroyed) return;
			try { c.OnDestroyInternal(); } catch (Exception e) { LogException(e); }
			c.destroyed = true;
			if (!(c is MonoBehaviour mb)) return;
			behaviours.Remove(mb); toStart.Remove(mb);
			StopCoroutines(mb, _ => true);
			invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
		}
		static void RunDestroys()
		{
			for (;;)
			{
				var due = destroys.FindAll(d => d.at <= time + Eps);
				if (due.Count == 0) return;
				destroys.RemoveAll(d => d.at <= time + Eps);
				foreach (var d in due) DestroyNow(d.o);
			}
		}
		internal static void MakeAsset(GameObject g)
		{
			var l = new List<GameObject>();
			Subtree(g, l);
			foreach (var x in l)
			{
				x.inScene = false; x.activeCached = false;
				foreach (var c in x.comps) if (c is MonoBehaviour mb) { behaviours.Remove(mb); toStart.Remove(mb); StopCoroutines(mb, _ => true); }
			}
			objects.RemoveAll(x => !x.inScene);
		}

		// ---- Instantiate: a copy as Unity's serializer makes it ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return original.CloneAssetInternal();
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var root = CloneTree(src, null, map);
			var pairs = new List<KeyValuePair<Object, Object>>(map);
			foreach (var kv in pairs) if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
			foreach (var kv in pairs) if (kv.Value is Component c && !(c is Transform)) Defaults(c, 0);
			foreach (var kv in pairs) if (kv.Value is Component c) { try { c.AfterClone(map); } catch (Exception e) { LogException(e); } }
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position ?? src.transform.position;
			root.transform.localRotation = position != null ? rotation : src.transform.rotation;
			foreach (var kv in pairs)
				if (kv.Value is GameObject g) { g.inScene = true; objects.Add(g); }
				else if (kv.Value is MonoBehaviour mb) behaviours.Add(mb);
			foreach (var kv in pairs) if (kv.Value is Component c) Added(c);
			Refresh(root);
			return original is Component oc ? map[oc] : root;
		}
		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name, true) { tag = s.tag, layer = s.layer };
			g.SetActiveRaw(s.activeSelf);
			map[s] = g;
			foreach (var c in s.comps)
			{
				Component n;
				if (c is Transform t) n = new Transform { localPosition = t.localPosition, localRotation = t.localRotation, localScale = t.localScale };
				else if (c.GetType().Assembly == engine) { n = (Component)c.RawClone(); if (n is MonoBehaviour m) m.awoken = m.started = false; }
				else { n = (Component)Activator.CreateInstance(c.GetType(), true); if (n is Behaviour b) b.m_enabled = ((Behaviour)c).m_enabled; }
				g.Attach(n);
				map[c] = n;
			}
			if (parent != null) g.transform.SetParentRaw(parent);
			foreach (var ch in s.transform.children) CloneTree(ch.gameObject, g.transform, map);
			return g;
		}
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (var x = src.GetType(); x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component); x = x.BaseType)
				foreach (var f in x.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (x.Assembly == engine) f.SetValue(dst, Remap(f.GetValue(src), map));
					else if (Serialized(f)) { var v = CopyValue(f.GetValue(src), map, 0); if (v != Skip) f.SetValue(dst, v); }
				}
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
			if (v is Array a && a.Rank == 1 && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				var n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && IsList(v.GetType()) && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}
		static readonly object Skip = new object();
		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string) return v;
			if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
			var t = v.GetType();
			if (t.IsValueType) return v;
			if (v is Array a && a.Rank == 1)
			{
				var n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { var e = a.GetValue(i); var c = CopyValue(e, map, depth + 1); n.SetValue(c == Skip ? e : c, i); }
				return n;
			}
			if (IsList(t))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) { var c = CopyValue(e, map, depth + 1); n.Add(c == Skip ? e : c); }
				return n;
			}
			if (depth < 7 && SerializableClass(t))
			{
				var n = Create(t);
				foreach (var f in SerializedFields(t)) { var c = CopyValue(f.GetValue(v), map, depth + 1); if (c != Skip) f.SetValue(n, c); }
				return n;
			}
			return Skip;
		}

		// ---- serializer defaults: null strings, arrays, lists and [Serializable] objects are filled in ----
		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
		static bool Serialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
			&& !typeof(Delegate).IsAssignableFrom(f.FieldType);
		static List<FieldInfo> SerializedFields(Type t)
		{
			if (fieldCache.TryGetValue(t, out var l)) return l;
			l = new List<FieldInfo>();
			for (var x = t; x != null && x != typeof(object) && x.Assembly != engine; x = x.BaseType)
				foreach (var f in x.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (Serialized(f)) l.Add(f);
			return fieldCache[t] = l;
		}
		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		static bool SerializableClass(Type t)
		{
			if (!t.IsClass || t.IsAbstract || t.IsArray || t.IsGenericType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| typeof(Delegate).IsAssignableFrom(t) || !t.IsDefined(typeof(SerializableAttribute), false)) return false;
			var ns = t.Namespace ?? "";
			return !(ns.StartsWith("System") || ns.StartsWith("Microsoft") || ns.StartsWith("Boo") || ns.StartsWith("UnityScript"));
		}
		static object Create(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
			? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		internal static void Defaults(object o, int depth)
		{
			foreach (var f in SerializedFields(o.GetType()))
			{
				var v = f.GetValue(o);
				var n = Fill(v, f.FieldType, depth);
				if (!ReferenceEquals(n, v)) f.SetValue(o, n);
			}
		}
		static object Fill(object v, Type ft, int depth)
		{
			if (v == null)
			{
				if (ft == typeof(string)) return "";
				if (ft.IsArray && ft.GetArrayRank() == 1) return Array.CreateInstance(ft.GetElementType(), 0);
				if (IsList(ft)) return Activator.CreateInstance(ft);
				if (depth < 7 && SerializableClass(ft)) { var n = Create(ft); Defaults(n, depth + 1); return n; }
				return null;
			}
			if (depth >= 7) return v;
			if (v is Array a && a.Rank == 1) { var et = ft.GetElementType(); if (Fillable(et)) for (int i = 0; i < a.Length; i++) { var e = a.GetValue(i); var n = Fill(e, et, depth + 1); if (!ReferenceEquals(n, e)) a.SetValue(n, i); } }
			else if (v is IList l && IsList(v.GetType())) { var et = v.GetType().GetGenericArguments()[0]; if (Fillable(et)) for (int i = 0; i < l.Count; i++) { var e = l[i]; var n = Fill(e, et, depth + 1); if (!ReferenceEquals(n, e)) l[i] = n; } }
			else if (SerializableClass(v.GetType())) Defaults(v, depth + 1);
			return v;
		}
		static bool Fillable(Type et) => et == typeof(string) || SerializableClass(et) || (et.IsArray && et.GetArrayRank() == 1) || IsList(et);

		// ---- frame and level loads ----
		internal static void Frame()
		{
			frame++;
			dt = Driver.step * Time.timeScale;
			time += dt;
			realtime += Driver.step;
			EngineEvents.Raise(0);
			RunStarts();
			inFixed = true;
			for (double fdt = Time.fixedDeltaTime; fixedTime + fdt <= time + Eps; fdt = Time.fixedDeltaTime)
			{
				fixedTime += fdt; fixedCount++;
				RunPhase("FixedUpdate");
				EngineEvents.Raise(1);
				inFixedResume = true; RunCoroutines(3); inFixedResume = false;
			}
			inFixed = false;
			RunPhase("Update");
			EngineEvents.Raise(2);
			RunCoroutines(0);
			RunInvokes();
			RunPhase("LateUpdate");
			EngineEvents.Raise(3);
			// Each behaviour gets OnGUI once per frame here, while Unity calls OnGUI several times
			// a frame, once for each GUI event such as Layout and Repaint.
			RunPhase("OnGUI");
			EngineEvents.Raise(4);
			inEndOfFrame = true; RunCoroutines(2); inEndOfFrame = false;
			// Entries in destroys are carried out only at this point, after OnGUI and the
			// end-of-frame coroutines; Unity finishes delayed destruction after the Update loop
			// and before rendering.
			RunDestroys();
			RunLevelLoad();
			EngineEvents.Raise(5);
		}
		internal static AsyncOperation RequestLevel(string name, int index, bool additive)
		{
			pendingLevel = name; pendingIndex = index; pendingAdditive = additive;
			return pendingOp = new AsyncOperation();
		}
		static void RunLevelLoad()
		{
			if (pendingLevel == null) return;
			string name = pendingLevel; int index = pendingIndex; bool additive = pendingAdditive; var op = pendingOp;
			pendingLevel = null; pendingOp = null;
			if (!additive)
			{
				foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
				level = name; levelIndex = index; levelTime = time;
			}
			Debug.Log("Level loaded: " + name);
			try { Driver.levelLoaded?.Invoke(name); } catch (Exception e) { LogException(e); }
			if (!additive)
				foreach (var mb in behaviours.ToArray())
				{
					var m = FindMethod(mb.GetType(), "OnLevelWasLoaded", 1);
					if (m != null && !mb.destroyed && mb.gameObject.activeCached) Call(mb, m, new object[] { index }, true);
				}
			op.done = true;
		}
		internal static void ResetAll()
		{
			foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
			foreach (var o in registered.Values) DestroyNow(o);
			foreach (var o in placeholders.Values) DestroyNow(o);
			objects.Clear(); behaviours.Clear(); toStart.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			registered.Clear(); placeholders.Clear();
			time = realtime = levelTime = fixedTime = dt = 0; frame = 0; fixedCount = 0;
			pendingLevel = null; pendingOp = null; level = ""; levelIndex = 0;
			Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f;
			PlayerPrefs.Forget();
			Driver.quit = false;
			Driver.log.Clear();
			EngineEvents.Raise(6);
		}
	}

	// Hooks for the other parts of the stand-in; they subscribe from a [ModuleInitializer].
	internal static class EngineEvents
	{
		internal static event Action BeginFrame, AfterFixedUpdate, AfterUpdate, BeforeGUI, AfterGUI, EndFrame, Reset;
		internal static void Raise(int which)
		{
			var a = which switch { 0 => BeginFrame, 1 => AfterFixedUpdate, 2 => AfterUpdate, 3 => BeforeGUI, 4 => AfterGUI, 5 => EndFrame, _ => Reset };
			if (a == null) return;
			foreach (Action h in a.GetInvocationList()) try { h(); } catch (Exception e) { EngineCore.LogException(e); }
		}
	}
}
