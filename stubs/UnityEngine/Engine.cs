// Stand-in for the engine's player: the scene, the player loop, messages, coroutines, invokes and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The part of the engine that a host drives: it keeps the scene, runs frames on a simulated
	/// clock and loads the levels that the game's start registers.
	/// </summary>
	public static class Engine
	{
		/// <summary>One frame and one fixed step last this long, in simulated seconds.</summary>
		public const float FrameTime = 0.02f;

		public static TextWriter Log = Console.Out;

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static double clock;
		internal static int frame;
		static List<Component> deferred;
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static int levelToLoad = -1;
		static AsyncOperation loading;

		/// <summary>Forgets every object, level, asset, setting and input, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.Where(g => g.transform.parent is null).ToArray())
				DestroyNow(go);
			scene.Clear();
			behaviours.Clear();
			routines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			levels.Clear();
			deferred = null;
			clock = 0;
			frame = 0;
			levelToLoad = -1;
			loading = null;
			Resources.assets.Clear();
			PlayerPrefs.Load();
			Input.Clear();
			GUI.Clear();
			Network.Clear();
			Application.loadedLevel = -1;
		}

		public static void AddLevel(int index, Action build) { levels[index] = build; }

		/// <summary>The player quits: scripts get OnApplicationQuit and the settings are saved.</summary>
		public static void Quit()
		{
			Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>The scene object of that name, an active one first, else an inactive one; "parent/child" names a child.</summary>
		public static GameObject FindAny(string name)
		{
			int slash = name.LastIndexOf('/');
			if (slash > 0)
			{
				GameObject parent = FindAny(name.Substring(0, slash));
				Transform child = parent == null ? null : parent.transform.FindChild(name.Substring(slash + 1));
				return child == null ? null : child.gameObject;
			}
			return scene.Where(go => go.name == name).OrderBy(go => go.activeInHierarchy ? 0 : 1).FirstOrDefault();
		}

		/// <summary>Keeps obj, and every object under it, out of the scene as an asset that Resources.Load returns.</summary>
		public static void AddAsset(string path, Object asset)
		{
			var go = asset as GameObject;
			if (go != null)
				MarkAsset(go);
			Resources.assets[path] = asset;
		}

		static void MarkAsset(GameObject go)
		{
			go.isAsset = true;
			scene.Remove(go);
			foreach (Component c in go.components)
				Unregister(c);
			foreach (Transform child in go.transform)
				MarkAsset(child.gameObject);
		}

		/// <summary>Runs build with Awake and OnEnable held back until it is done, as a scene loads.</summary>
		public static void Build(Action build)
		{
			List<Component> outer = deferred;
			deferred = new List<Component>();
			try
			{
				build();
			}
			catch (Exception e)
			{
				LogException(e);
			}
			EndDeferred(outer);
		}

		/// <summary>Ends a stretch of held-back activation: an outer one takes over what was made, else it comes alive now.</summary>
		static void EndDeferred(List<Component> outer)
		{
			List<Component> made = deferred;
			deferred = outer;
			if (outer != null)
				outer.AddRange(made);
			else
				foreach (Component c in made)
					if (!c.destroyed && c.gameObject.activeInHierarchy)
						Activate(c);
		}

		/// <summary>Runs frames until the given simulated time has passed.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++)
				Step();
		}

		public static void Step()
		{
			// A pending WWW only makes the frame sleep one real millisecond, and the simulated
			// clock still moves a full FrameTime, unlike Unity's time, which follows the real time
			// that passes.
			if (WaitingOnWeb())
				System.Threading.Thread.Sleep(1);
			frame++;
			clock += FrameTime;
			MonoBehaviour[] now = behaviours.ToArray();
			foreach (MonoBehaviour b in now)
				if (Live(b) && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			// Each frame runs exactly one FixedUpdate pass and one physics step of FrameTime,
			// whereas Unity runs as many fixed steps, zero or more, as the elapsed time calls for.
			foreach (MonoBehaviour b in now)
				if (b.started && Live(b))
					Loop(b, "FixedUpdate");
			Physics.Step(FrameTime);
			// No LateUpdate pass follows Update here, while Unity calls LateUpdate on every
			// enabled script after all Update calls of the frame.
			foreach (MonoBehaviour b in now)
				if (b.started && Live(b))
					Loop(b, "Update");
			RunInvokes();
			RunRoutines();
			foreach (Animation a in Animation.all.ToArray())
				if (a.enabled && a.gameObject.activeInHierarchy)
					a.Advance(FrameTime);
			GUI.BeginFrame();
			// OnGUI is called once per frame here, while Unity calls it at least twice per frame,
			// once for each GUI event such as layout and repaint.
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Live(b))
					Loop(b, "OnGUI");
			GUI.EndFrame();
			Input.EndFrame();
			RunDestroys();
			RunLevelLoad();
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static void Register(GameObject go) { scene.Add(go); }

		internal static IEnumerable<GameObject> ActiveObjects() { return scene.Where(go => go.activeInHierarchy).ToArray(); }

		/// <summary>
		/// As the engine's serializer does, the saved array and list fields of a new script hold
		/// empty collections, not null.
		/// </summary>
		static void InitializeSerialized(Component c)
		{
			for (Type t = c.GetType(); t != null && !IsLibraryType(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.GetValue(c) != null)
						continue;
					if (f.FieldType.IsArray)
						f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
		}

		internal static void ComponentAdded(Component c)
		{
			InitializeSerialized(c);
			var b = c as MonoBehaviour;
			if (b != null)
				behaviours.Add(b);
			var a = c as Animation;
			if (a != null)
				Animation.all.Add(a);
			Physics.ComponentAdded(c);
			if (deferred != null)
				deferred.Add(c);
			else if (c.gameObject.activeInHierarchy)
				Activate(c);
		}

		static void Unregister(Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null)
				behaviours.Remove(b);
			var a = c as Animation;
			if (a != null)
				Animation.all.Remove(a);
			Physics.ComponentRemoved(c);
		}

		static void Activate(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			var b = c as Behaviour;
			if (b != null && b.enabled && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.enableCalled = true;
				Call(b, "OnEnable");
			}
		}

		static void Deactivate(Component c)
		{
			if (c.enableCalled)
			{
				c.enableCalled = false;
				Call(c, "OnDisable");
			}
			var b = c as MonoBehaviour;
			if (b != null)
				StopCoroutines(b, null);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.awoken || !b.gameObject.activeInHierarchy)
				return;
			if (b.enabled)
				Activate(b);
			else if (b.enableCalled)
			{
				b.enableCalled = false;
				Call(b, "OnDisable");
			}
		}

		internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject root)
		{
			var states = new List<KeyValuePair<GameObject, bool>>();
			Collect(root, states);
			return states;
		}

		static void Collect(GameObject go, List<KeyValuePair<GameObject, bool>> states)
		{
			states.Add(new KeyValuePair<GameObject, bool>(go, go.activeInHierarchy));
			foreach (Transform child in go.transform)
				Collect(child.gameObject, states);
		}

		internal static void ApplyActivation(List<KeyValuePair<GameObject, bool>> before)
		{
			foreach (var state in before)
			{
				GameObject go = state.Key;
				bool now = go.activeInHierarchy;
				if (now == state.Value || go.destroyed)
					continue;
				foreach (Component c in go.components.ToArray())
				{
					if (now && deferred == null)
						Activate(c);
					else if (!now)
						Deactivate(c);
				}
			}
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (!(obj is null))
				destroyQueue.Add(new KeyValuePair<Object, double>(obj, clock + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed)
				return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform)
					DestroyNow(child.gameObject);
				bool wasActive = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray())
					EndComponent(c, wasActive);
				go.destroyed = true;
				scene.Remove(go);
				go.transform.Detach();
				return;
			}
			var comp = obj as Component;
			if (comp != null)
			{
				EndComponent(comp, comp.gameObject.activeInHierarchy);
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void EndComponent(Component c, bool active)
		{
			if (active)
				Deactivate(c);
			if (c.awoken)
				Call(c, "OnDestroy");
			c.destroyed = true;
			Unregister(c);
			var b = c as MonoBehaviour;
			if (b != null)
			{
				StopCoroutines(b, null);
				invokes.RemoveAll(i => i.owner == b);
			}
		}

		static void RunDestroys()
		{
			foreach (var entry in destroyQueue.ToArray())
				if (entry.Value <= clock + 1e-6)
				{
					destroyQueue.Remove(entry);
					DestroyNow(entry.Key);
				}
		}

		// ---- levels ----

		internal static void RequestLevel(int index) { levelToLoad = index; }

		internal static AsyncOperation RequestLevelAsync(int index)
		{
			loading = new AsyncOperation(index);
			return loading;
		}

		static void RunLevelLoad()
		{
			if (loading != null)
			{
				// Progress is made up here: it rises 0.3 a frame up to 0.9, and the level loads on
				// the frame after 0.9 is reached. A load that starts at 0 shows 0.3, 0.6 and 0.9,
				// then loads and is done on the fourth frame. Unity reports the real progress of
				// the load instead.
				if (loading.progress < 0.9f)
					loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
				else
				{
					AsyncOperation done = loading;
					loading = null;
					LoadLevelNow(done.level);
					done.progress = 1f;
					done.isDone = true;
				}
			}
			if (levelToLoad >= 0)
			{
				int index = levelToLoad;
				levelToLoad = -1;
				LoadLevelNow(index);
			}
		}

		static void LoadLevelNow(int index)
		{
			Action build;
			if (!levels.TryGetValue(index, out build))
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in scene.Where(g => g.transform.parent is null && !g.keptOnLoad).ToArray())
				DestroyNow(go);
			Application.loadedLevel = index;
			Build(build);
			Debug.Log("Loaded level " + index);
		}

		// ---- cloning ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var sourceObject = original as GameObject ?? (original as Component)?.gameObject;
			// Only GameObjects and components are copied. Any other object, such as a material, is
			// returned as itself, while Unity's Instantiate makes a new copy of it.
			if (sourceObject == null)
				return original;
			List<Component> outer = deferred;
			deferred = new List<Component>();
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(sourceObject, null, map);
			copy.name = sourceObject.name + "(Clone)";
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			foreach (var pair in map)
			{
				var from = pair.Key as Component;
				if (from != null && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			}
			EndDeferred(outer);
			return original is GameObject ? (Object)copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed)
				{
					var made = (Component)Activator.CreateInstance(c.GetType(), true);
					made.gameObject = copy;
					copy.components.Add(made);
					map[c] = made;
				}
			foreach (Transform child in source.transform)
				CopyTree(child.gameObject, copy.transform, map);
			foreach (Component c in copy.components)
				if (!(c is Transform))
					ComponentAdded(c);
			return copy;
		}

		/// <summary>
		/// Copies what the engine keeps of a component: every field of the engine's and the GUI
		/// library's own types, and the public or [SerializeField] fields of the game's scripts.
		/// References into the copied hierarchy are pointed at their copies.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour))
					continue;
				bool library = IsLibraryType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsNotSerialized)
						continue;
					if (!library && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static bool IsLibraryType(Type t) { return t.Namespace == "UnityEngine" || t.Name.StartsWith("df") || t.Name == "DemoListField"; }

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			var o = value as Object;
			if (!(o is null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			var array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			var list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			// A nested serializable class value gets only a shallow MemberwiseClone, so
			// collections and objects inside it stay shared with the original and are not pointed
			// at the copies. Unity's serializer copies such values field by field, in depth.
			if (value != null && !(value is string) && value.GetType().IsClass && value.GetType().IsSerializable)
				return memberwiseClone.Invoke(value, null);
			return value;
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<(Type, string), MethodInfo> loopCache = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Methods of that name on the type and its bases, at any access level, the most derived first.</summary>
		internal static MethodInfo[] Methods(Type type, string name)
		{
			var key = (type, name);
			MethodInfo[] found;
			if (!methodCache.TryGetValue(key, out found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && !m.IsGenericMethod));
				found = list.ToArray();
				methodCache[key] = found;
			}
			return found;
		}

		internal static MethodInfo Match(Type type, string name, object[] args)
		{
			foreach (MethodInfo m in Methods(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == args.Length && ps.Select((p, i) => args[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok))
					return m;
			}
			return null;
		}

		/// <summary>Calls the named method with these arguments, or without any when it takes none.</summary>
		internal static bool Send(object target, string name, object[] args)
		{
			MethodInfo m = Match(target.GetType(), name, args);
			if (m == null && args.Length > 0)
			{
				m = Match(target.GetType(), name, new object[0]);
				args = new object[0];
			}
			if (m == null)
				return false;
			Invoke(m, target, args);
			return true;
		}

		internal static object Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				LogException(e);
			}
			return null;
		}

		internal static bool Call(Component c, string name) { return Send(c, name, new object[0]); }

		internal static object CallReturning(Component c, string name)
		{
			MethodInfo m = Match(c.GetType(), name, new object[0]);
			return m == null ? null : Invoke(m, c, new object[0]);
		}

		/// <summary>Sends a message to every script on the object, as SendMessage does.</summary>
		internal static bool SendMessage(GameObject go, string name, object[] args)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= Send(c, name, args);
			return received;
		}

		/// <summary>Sends a message to every script in the scene, as the engine does for network events.</summary>
		internal static void Broadcast(string name, params object[] args)
		{
			foreach (GameObject go in ActiveObjects())
				SendMessage(go, name, args);
		}

		static readonly object[] noArgs = new object[0];

		static void Loop(MonoBehaviour b, string name)
		{
			var key = (b.GetType(), name);
			MethodInfo m;
			if (!loopCache.TryGetValue(key, out m))
				loopCache[key] = m = Match(b.GetType(), name, noArgs);
			if (m != null)
				Invoke(m, b, noArgs);
		}

		internal static void LogException(Exception e)
		{
			// Keeps at most six lines of the trace and drops reflection frames, where Unity logs
			// the full stack trace.
			var trace = (e.StackTrace ?? string.Empty).Split('\n').Where(l => !l.Contains("System.Reflection") && !l.Contains("System.RuntimeMethodHandle")).Take(6);
			Log.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", trace.Select(l => l.TrimEnd())));
		}

		// ---- coroutines and invokes ----

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string name;
			public Coroutine handle = new Coroutine();
			public int resumeFrame;
			public double resumeTime;
			public object waitFor;
		}

		class PendingInvoke
		{
			public MonoBehaviour owner;
			public string name;
			public double due;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var r = new Routine { owner = owner, routine = routine, name = name };
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		static void Advance(Routine r)
		{
			bool more;
			try
			{
				more = r.routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (!more || r.handle.done)
			{
				Finish(r);
				return;
			}
			object current = r.routine.Current;
			r.waitFor = null;
			r.resumeFrame = frame + 1;
			r.resumeTime = 0;
			var seconds = current as WaitForSeconds;
			if (seconds != null)
				r.resumeTime = clock + seconds.seconds;
			else if (current is IEnumerator)
				r.waitFor = StartCoroutine(r.owner, (IEnumerator)current, null);
			else if (current is Coroutine || current is WWW || current is AsyncOperation)
				r.waitFor = current;
		}

		static void Finish(Routine r)
		{
			r.handle.done = true;
			routines.Remove(r);
		}

		static bool Ready(Routine r)
		{
			if (frame < r.resumeFrame || clock + 1e-6 < r.resumeTime)
				return false;
			if (r.waitFor is Coroutine)
				return ((Coroutine)r.waitFor).done;
			if (r.waitFor is WWW)
				return ((WWW)r.waitFor).isDone;
			if (r.waitFor is AsyncOperation)
				return ((AsyncOperation)r.waitFor).isDone;
			return true;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.handle.done || r.owner.destroyed)
				{
					Finish(r);
					continue;
				}
				if (Ready(r))
					Advance(r);
			}
		}

		/// <summary>Stops the owner's coroutines started by that name, or all of them when name is null.</summary>
		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines.ToArray())
				if (r.owner == owner && (name == null || r.name == name))
					Finish(r);
		}

		internal static bool WaitingOnWeb() { return routines.Any(r => r.waitFor is WWW && !((WWW)r.waitFor).isDone); }

		internal static void Invoke(MonoBehaviour owner, string name, float time)
		{
			invokes.Add(new PendingInvoke { owner = owner, name = name, due = clock + time });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			invokes.RemoveAll(i => i.owner == owner && i.name == name);
		}

		static void RunInvokes()
		{
			foreach (PendingInvoke i in invokes.Where(i => i.due <= clock + 1e-6).OrderBy(i => i.due).ToArray())
			{
				if (!invokes.Remove(i) || i.owner.destroyed)
					continue;
				Call(i.owner, i.name);
			}
		}
	}
}
