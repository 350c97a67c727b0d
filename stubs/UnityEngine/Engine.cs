// Stand-in for Unity's player loop (not a Unity API): the frame, the script lifecycle, Invoke, coroutines,
// Destroy, Instantiate, 2D triggers and scene loading. The host calls Engine.Frame() once per 1/60 s frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		public static string DataFolder = "data";
		public static event Action Quit;
		public static int frameCount;
		internal static float realTime;
		internal static bool inFrame;
		internal static int loading;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		internal static int? pendingScene;

		internal sealed class InvokeEntry { public MonoBehaviour owner; public string method; public float due, repeat; }

		internal static void RaiseQuit() => Quit?.Invoke();

		internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed && !g.IsPrefab);

		static IEnumerable<MonoBehaviour> Behaviours() =>
			objects.Where(g => !g.destroyed && !g.IsPrefab).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		// ---- reflection: Unity's messages by name, private ones included ----
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}

		internal static object Send(MonoBehaviour mb, string message, params object[] args)
		{
			var m = Method(mb.GetType(), message);
			if (m == null) return null;
			try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		// ---- lifecycle: Awake and OnEnable at activation, OnDisable at deactivation ----
		internal static void Refresh(GameObject go)
		{
			foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true)) Refresh(mb);
		}

		internal static void Refresh(MonoBehaviour mb)
		{
			var go = mb.gameObject;
			if (loading > 0 || mb.destroyed || go.IsPrefab) return;
			bool active = go.activeInHierarchy;
			if (active && !mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			active = go.activeInHierarchy;
			if (active && mb.selfEnabled && !mb.onEnabled && !mb.destroyed) { mb.onEnabled = true; Send(mb, "OnEnable"); }
			else if ((!active || !mb.selfEnabled) && mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
			if (!go.activeInHierarchy) foreach (var c in routines) if (c.owner == mb) c.done = true;
		}

		// ---- the frame ----
		public static void Frame()
		{
			inFrame = true;
			frameCount++;
			realTime += FrameTime;
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();

			// One snapshot serves the whole frame: what is made later in it starts next frame, as in Unity.
			var behaviours = Behaviours();
			foreach (var mb in behaviours)
				if (!mb.started && mb.onEnabled && !mb.destroyed)
				{
					mb.started = true;
					if (Send(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, "Start");
				}
			Triggers();
			// This loop sends no FixedUpdate, while Unity calls FixedUpdate on its own fixed
			// timestep before Update.
			foreach (var mb in behaviours) if (mb.started && mb.onEnabled && !mb.destroyed) Send(mb, "Update");
			RunInvokes();
			ResumeRoutines(false);
			foreach (var mb in behaviours) if (mb.started && mb.onEnabled && !mb.destroyed) Send(mb, "LateUpdate");
			ResumeRoutines(true);
			FlushDestroy(false);
			Input.EndFrame();
			PlayerPrefs.Flush();
			inFrame = false;
			if (pendingScene is int scene) { pendingScene = null; SceneManagement.SceneManager.Load(scene); }
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) =>
			invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.time + time, repeat = repeat });

		static void RunInvokes()
		{
			foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
			{
				if (!invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat > 0f) i.due += i.repeat; else invokes.Remove(i);
				Send(i.owner, i.method);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name = null)
		{
			var co = new Coroutine { owner = mb, root = routine, methodName = name };
			if (routine == null || !mb.gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			routines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; break; }
				if (co.done) break;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
				var w = top.Current;
				if (w is WaitForSeconds s) w = Time.time + s.seconds;
				else if (w is WaitForSecondsRealtime r) w = (double)(realTime + r.seconds);
				co.wait = w;
				co.resumeFrame = frameCount + 1;
				return;
			}
			routines.Remove(co);
		}

		static void ResumeRoutines(bool endOfFrame)
		{
			routines.RemoveAll(c => c.done || c.owner.destroyed);
			foreach (var co in routines.ToList())
			{
				if (co.done) continue;
				// Any yielded value not matched below resumes on the next frame, null included;
				// for a value such as an AsyncOperation, Unity would instead hold the routine
				// until the operation finishes.
				bool ready = co.wait switch
				{
					WaitForEndOfFrame => endOfFrame,
					_ when endOfFrame => false,
					float until => frameCount >= co.resumeFrame && Time.time >= until,
					double until => frameCount >= co.resumeFrame && realTime >= until,
					Coroutine other => other.done,
					_ => frameCount >= co.resumeFrame,
				};
				if (ready) Step(co);
			}
			routines.RemoveAll(c => c.done);
		}

		// ---- Destroy: at the end of the frame ----
		internal static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed) return;
			doomed.Add((obj, Time.time + t));
		}

		internal static void FlushDestroy(bool all)
		{
			var now = doomed.Where(d => all || d.due <= Time.time).ToList();
			foreach (var d in now) { doomed.Remove(d); DestroyNow(d.obj); }
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				var behaviours = go.GetComponentsInChildren<MonoBehaviour>(true);
				foreach (var mb in behaviours) if (mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
				foreach (var mb in behaviours) if (mb.awoken) Send(mb, "OnDestroy");
				go.transform.parentT?.children.Remove(go.transform);
				MarkDestroyed(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
					if (mb.awoken) Send(mb, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			objects.Remove(go);
			invokes.RemoveAll(i => i.owner.gameObject == go);
			foreach (var ch in go.transform.children) MarkDestroyed(ch.gameObject);
		}

		// ---- Instantiate: copy the whole tree, pointing references inside it at the copies ----
		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			var srcGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(srcGo, map);
			copy.name = srcGo.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				Serializer.Copy((Component)pair.Key, (Component)pair.Value, map);
			var t = copy.transform;
			t.parentT = parent;
			parent?.children.Add(t);
			if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
			if (loading == 0) Refresh(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, selfActive = src.selfActive };
			map[src] = go;
			var t = go.transform;
			t.localPos = src.transform.localPos; t.localRot = src.transform.localRot; t.scale = src.transform.scale;
			((RectTransform)t).sizeDelta = ((RectTransform)src.transform).sizeDelta;
			map[src.transform] = t;
			foreach (var c in src.components.Skip(1))
			{
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = go;
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (var ch in src.transform.children)
			{
				var chCopy = CopyTree(ch.gameObject, map);
				chCopy.transform.parentT = t;
				t.children.Add(chCopy.transform);
			}
			return go;
		}

		// ---- 2D triggers: bounds that start or stop overlapping ----
		internal static List<Collider2D> LiveColliders() =>
			SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

		static void Triggers()
		{
			var cols = LiveColliders();
			var bounds = cols.Select(c => c.bounds).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			var enter = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					// Any two enabled colliders on different objects make a pair as soon as their
					// bounds overlap. No trigger flag or Rigidbody2D is checked, while Unity needs
					// a Rigidbody2D on one side and at least one trigger collider before it sends
					// trigger messages.
					if (cols[i].gameObject == cols[j].gameObject || !bounds[i].Intersects(bounds[j])) continue;
					var key = cols[i].id < cols[j].id ? (cols[i], cols[j]) : (cols[j], cols[i]);
					now.Add(key);
					if (!touching.Contains(key)) enter.Add(key);
				}
			var exit = touching.Where(k => !now.Contains(k)).ToList();
			touching = now;
			foreach (var (a, b) in enter) { Message(a, b, "OnTriggerEnter2D"); Message(b, a, "OnTriggerEnter2D"); }
			foreach (var (a, b) in exit) { Message(a, b, "OnTriggerExit2D"); Message(b, a, "OnTriggerExit2D"); }
		}

		static void Message(Collider2D to, Collider2D other, string message)
		{
			if (to.destroyed || !to.gameObject.activeInHierarchy) return;
			if (message == "OnTriggerEnter2D" && (other.destroyed || !other.gameObject.activeInHierarchy)) return;
			foreach (var mb in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(mb, message, other);
		}

		// ---- scenes ----
		internal static void Unload()
		{
			FlushDestroy(true);
			foreach (var go in objects.Where(g => g.transform.parentT == null && !g.keepOnLoad).ToList()) DestroyNow(go);
			touching.Clear();
		}

		internal static void Activate()
		{
			foreach (var go in objects.ToList())
				if (!go.destroyed && !go.IsPrefab)
					foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Refresh(mb);
		}
	}
}
