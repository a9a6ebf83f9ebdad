// Stand-in for the Unity engine's player loop. It builds the scenes the host registers, runs the
// game's callbacks in Unity's order (Awake, OnEnable, Start, FixedUpdate and triggers, Update,
// coroutines, LateUpdate, end of frame), coroutines, Invoke, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending { public MonoBehaviour owner; public string method; public float at; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, List<Behaviour>> callbacks = new Dictionary<string, List<Behaviour>>
		{
			{ "Start", new List<Behaviour>() }, { "FixedUpdate", new List<Behaviour>() }, { "Update", new List<Behaviour>() }, { "LateUpdate", new List<Behaviour>() }
		};
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<ValueTuple<Type, string>, MethodInfo> methods = new Dictionary<ValueTuple<Type, string>, MethodInfo>();
		internal static int serial, frame;
		internal static bool deferring;

		/// <summary>The length of one simulated frame.</summary>
		public const float FrameTime = 1f / 60f;

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }

		/// <summary>Destroys the objects of the scene now loaded, builds the scene, then wakes what it made in the order it was made.</summary>
		public static void LoadScene(int index)
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
			objects.RemoveAll(g => g.destroyed);
			Application.loadedLevel = index;
			int first = serial;
			deferring = true;
			try { scenes[index](); }
			finally { deferring = false; }
			List<GameObject> made = objects.FindAll(g => g.serial > first);
			foreach (GameObject g in made)
				if (!g.destroyed && g.activeInHierarchy) WakeAll(g);
		}

		/// <summary>Forgets every object and all timing, for a fresh start in the same process.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); foreach (List<Behaviour> list in callbacks.Values) list.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); loads.Clear();
			Physics.colliders.Clear(); Physics.contacts.Clear();
			Time.Reset();
			Input.Reset();
			Screen.SetResolution(720, 1280, true);
			Application.quitRequested = false;
		}

		/// <summary>Runs one frame of FrameTime seconds.</summary>
		public static void Frame()
		{
			frame++;
			Time.BeginFrame(FrameTime);
			Input.BeginFrame();
			RunStarts();
			float delta = Time.deltaTime;
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step();
				Resume(c => c.waitFor is WaitForFixedUpdate, false);
			}
			Time.deltaTime = delta;
			RunStarts();
			Each("Update");
			// Only the waits listed here are resumed. Any other yielded value, such as 0 or a
			// nested IEnumerator, leaves the coroutine waiting in every later frame. Unity resumes
			// a coroutine that yields an unknown value on the next frame, as for null, and runs a
			// yielded IEnumerator as a nested coroutine.
			Resume(c => c.waitFor == null || c.waitFor is WaitForSeconds && Time.time >= c.resumeAt
				|| c.waitFor is Coroutine && ((Coroutine)c.waitFor).done
				|| c.waitFor is WWW && ((WWW)c.waitFor).isDone
				|| c.waitFor is AsyncOperation && ((AsyncOperation)c.waitFor).isDone, true);
			foreach (Pending p in invokes.ToArray())
			{
				if (p.at > Time.time) continue;
				invokes.Remove(p);
				if (p.owner) Call(p.owner, p.method);
			}
			Each("LateUpdate");
			Resume(c => c.waitFor is WaitForEndOfFrame, false);
			foreach (AsyncOperation op in loads.ToArray())
				if (op.allowSceneActivation) { loads.Remove(op); LoadScene(op.scene); op.isDone = true; op.progress = 1f; }
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			objects.RemoveAll(g => g.destroyed);
		}

		static bool Live(Behaviour b) { return !b.destroyed && b._enabled && b.gameObject.activeInHierarchy; }

		/// <summary>Start runs once, before the behaviour's first Update.</summary>
		static void RunStarts()
		{
			List<Behaviour> list = callbacks["Start"];
			foreach (Behaviour b in list.ToArray())
				if (!b.started && Live(b)) { b.started = true; list.Remove(b); Call(b, "Start"); }
		}

		static void Each(string method)
		{
			List<Behaviour> list = callbacks[method];
			list.RemoveAll(b => b.destroyed);
			foreach (Behaviour b in list.ToArray())
				if (b.started && Live(b)) Call(b, method);
		}

		internal static MethodInfo Find(Type type, string name)
		{
			ValueTuple<Type, string> key = ValueTuple.Create(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a method by name, private ones too; one returning IEnumerator runs as a coroutine. An exception is logged, as Unity does.</summary>
		internal static bool Call(Component target, string name, params object[] args)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
				if (r is IEnumerator && target is MonoBehaviour) Start((MonoBehaviour)target, (IEnumerator)r, null);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
			return true;
		}

		internal static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			b.started = Find(b.GetType(), "Start") == null;
			foreach (KeyValuePair<string, List<Behaviour>> kv in callbacks)
				if (Find(b.GetType(), kv.Key) != null) kv.Value.Add(b);
			Call(b, "Awake");
			if (b._enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void WakeAll(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
				if (!c.destroyed && g.activeInHierarchy) Wake(c);
		}

		internal static void Activate(GameObject g)
		{
			if (deferring) return;
			foreach (Component c in g.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed || !g.activeInHierarchy) continue;
				if (!b.awoken) Wake(b);
				else if (b._enabled) Call(b, "OnEnable");
			}
		}

		internal static void Deactivate(GameObject g)
		{
			if (deferring) return;
			foreach (Component c in g.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || !b.awoken || b.destroyed) continue;
				StopCoroutines(b);
				if (b._enabled) Call(b, "OnDisable");
			}
		}

		/// <summary>Turns on or off each object whose activeInHierarchy changed.</summary>
		internal static void HierarchyChanged(List<GameObject> subtree, bool[] before)
		{
			for (int i = 0; i < subtree.Count; i++)
			{
				bool now = subtree[i].activeInHierarchy;
				if (now && !before[i]) Activate(subtree[i]);
				else if (!now && before[i]) Deactivate(subtree[i]);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = (Component)o;
				Behaviour b = c as Behaviour;
				if (b != null) StopCoroutines(b);
				if (b != null && b.awoken && b._enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
				if (b != null && b.awoken) Call(b, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (g.activeInHierarchy) g.SetActive(false);
			List<GameObject> subtree = new List<GameObject>();
			g.transform.Collect(subtree);
			foreach (GameObject s in subtree)
			{
				s.destroyed = true;
				foreach (Component c in s.components)
				{
					c.destroyed = true;
					if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
					if (c is Behaviour && ((Behaviour)c).awoken) Call(c, "OnDestroy");
				}
			}
			if (g.transform._parent != null) g.transform._parent.children.Remove(g.transform);
			g.transform._parent = null;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.stepped = frame;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
			if (!more || co.done) { co.done = true; coroutines.Remove(co); return; }
			co.waitFor = co.routine.Current;
			WaitForSeconds w = co.waitFor as WaitForSeconds;
			if (w != null) co.resumeAt = Time.time + w.seconds;
		}

		static void Resume(Predicate<Coroutine> ready, bool nextFrameOnly)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || nextFrameOnly && co.stepped == frame || !ready(co)) continue;
				Step(co);
			}
		}

		internal static void StopCoroutines(Behaviour owner, string name = null)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner && (name == null || co.name == name)) { co.done = true; coroutines.Remove(co); }
		}
	}
}
