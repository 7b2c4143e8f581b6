// Stand-in for the Unity player loop: the scene's objects, their life cycle (Awake, OnEnable, Start, Update, OnDisable),
// SendMessage, Invoke, coroutines and level loading, on a simulated clock of fixed frames.
// The host (the example, the tests) registers the levels, loads level 0, runs frames and resets the engine here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameTime = 1f / 30f;
		public static bool Quiet;
		public static readonly List<string> Output = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static double time;
		internal static int loadedLevel = -1;
		internal static string loadedLevelName = "";
		internal static bool isLoadingLevel;

		class Invocation { public MonoBehaviour owner; public string method; public double due; public float repeat; }

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<double, Object>> destroys = new List<KeyValuePair<double, Object>>();
		static readonly SortedDictionary<int, KeyValuePair<string, Action>> levels = new SortedDictionary<int, KeyValuePair<string, Action>>();
		static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int deferDepth;
		static int pendingLevel = -1;

		// ---------------------------------------------------------------- host
		public static void Reset(string persistentDataPath)
		{
			foreach (GameObject go in scene.ToList()) DestroyNow(go);
			scene.Clear(); kept.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); levels.Clear(); deferred.Clear();
			Output.Clear(); Exceptions.Clear();
			time = 0; deferDepth = 0; pendingLevel = -1; loadedLevel = -1; loadedLevelName = ""; isLoadingLevel = false;
			Application.persistentDataPath = persistentDataPath;
			System.IO.Directory.CreateDirectory(persistentDataPath);
			PlayerPrefs.Load();
		}

		public static void Level(int index, string name, Action build) { levels[index] = new KeyValuePair<string, Action>(name, build); }

		public static void LoadLevelNow(int index) { pendingLevel = index; EndOfFrame(); }

		internal static void LoadLevel(int index, string name)
		{
			if (name != null) index = levels.Where(l => l.Value.Key == name).Select(l => l.Key).DefaultIfEmpty(-1).First();
			if (!levels.ContainsKey(index))
			{
				Debug.LogError("Level '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = index;
			isLoadingLevel = true;
		}

		public static void Run(float seconds)
		{
			int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < n; i++) Step();
		}

		public static IEnumerable<GameObject> Objects { get { return scene.Where(g => !g.destroyed); } }

		public static GameObject FindAny(string name) { return Find(name, true); }

		// Takes a tree out of the scene: a prefab that Instantiate copies.
		public static GameObject Prefab(GameObject root)
		{
			root.asset = true;
			foreach (GameObject go in Subtree(root)) scene.Remove(go);
			return root;
		}

		// ---------------------------------------------------------------- frame
		public static void Step()
		{
			// Every frame moves the clock by the same FrameTime, unlike Unity, where the time
			// between frames varies.
			time += FrameTime;
			foreach (MonoBehaviour mb in Live().Where(b => b.enabled && b.awoken && !b.started).ToList())
				if (IsLive(mb) && mb.enabled && !mb.started) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Live().Where(b => b.enabled && b.started).ToList())
				if (IsLive(mb) && mb.enabled) Call(mb, "Update");
			foreach (Invocation inv in invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (inv.repeat > 0) inv.due += inv.repeat; else invokes.Remove(inv);
				MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, false);
				if (m == null || m.GetParameters().Length > 0) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
				else Invoke(inv.owner, m, null);
			}
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done) continue;
				if (!IsLive(co.owner)) { co.done = true; continue; }
				bool ready = co.waitFor is Coroutine ? ((Coroutine)co.waitFor).done : time + 1e-6 >= co.waitUntil;
				if (ready) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<double, Object> d in destroys.Where(d => d.Key <= time + 1e-6).ToList())
			{
				destroys.Remove(d);
				if (d.Value is GameObject) DestroyNow((GameObject)d.Value);
				else if (d.Value is Component) DestroyComponent((Component)d.Value);
			}
			if (pendingLevel < 0) return;
			int index = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in scene.Where(g => g.transform.parent == null && !kept.Contains(g)).ToList()) DestroyNow(go);
			loadedLevel = index;
			loadedLevelName = levels[index].Key;
			deferDepth++;
			try { levels[index].Value(); }
			finally { EndDefer(); isLoadingLevel = false; }
		}

		// ---------------------------------------------------------------- objects
		internal static void Register(GameObject go) { scene.Add(go); }

		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject g in Subtree(child.gameObject)) yield return g;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return scene.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());
		}

		static bool IsLive(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy; }

		internal static GameObject Find(string name, bool includeInactive)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in scene)
			{
				if (go.destroyed || go.name != path[path.Length - 1] || !(includeInactive || go.activeInHierarchy)) continue;
				Transform t = go.transform;
				int i = path.Length - 2;
				for (; i >= 0 && t.parent != null && t.parent.name == path[i]; i--) t = t.parent;
				if (i < 0 && (!name.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			kept.Add(go);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj != null) destroys.Add(new KeyValuePair<double, Object>(time + t, obj));
		}

		static void DestroyNow(GameObject root)
		{
			if (root.destroyed) return;
			if (root.transform.parent != null) root.transform.parent.children.Remove(root.transform);
			foreach (GameObject go in Subtree(root).ToList())
			{
				foreach (Component c in go.components.ToList()) DestroyComponent(c);
				go.destroyed = true;
				scene.Remove(go);
				kept.Remove(go);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) Disable(mb);
			if (mb != null && mb.awoken) Call(mb, "OnDestroy");
			c.destroyed = true;
			if (!(c is Transform)) c.gameObject.components.Remove(c);
		}

		internal static Object Instantiate(Object original)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			deferDepth++;
			try
			{
				GameObject copy = Clone(source, null, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Behaviour) CopyFields((Component)pair.Key, (Component)pair.Value, map);
				return map[original];
			}
			finally { EndDefer(); }
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			map[source] = go;
			map[source.transform] = go.transform;
			go.tag = source.tag;
			if (!source.activeSelf) go.SetActive(false);
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform))) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in source.transform) Clone(child.gameObject, go.transform, map);
			return go;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly) yield return f;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			((Behaviour)to).enabled = ((Behaviour)from).enabled;
			foreach (FieldInfo f in SerializedFields(from.GetType()))
			{
				object v = f.GetValue(from);
				Array a = v as Array;
				if (a != null)
				{
					Array copy = (Array)a.Clone();
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
					v = copy;
				}
				// Only Object references and the elements of arrays are remapped or copied. A List
				// or a [Serializable] class field ends up as the same instance in both the
				// original and the copy, unlike Unity, where the copy gets its own.
				f.SetValue(to, Remap(v, map));
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object mapped;
			return o != null && map.TryGetValue(o, out mapped) ? mapped : v;
		}

		// The serializer's defaults: a null string is "", a null array is empty, a null [Serializable] class is new.
		static void SerializerDefaults(MonoBehaviour mb)
		{
			foreach (FieldInfo f in SerializedFields(mb.GetType()))
			{
				if (f.GetValue(mb) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(mb, "");
				else if (t.IsArray) f.SetValue(mb, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
					&& t.Assembly != typeof(object).Assembly && t.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(mb, Activator.CreateInstance(t));
			}
		}

		// ---------------------------------------------------------------- life cycle
		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			SerializerDefaults(mb);
			if (deferDepth > 0) deferred.Add(mb); else Wake(mb);
		}

		static void EndDefer()
		{
			if (--deferDepth > 0) return;
			List<MonoBehaviour> list = deferred.ToList();
			deferred.Clear();
			foreach (MonoBehaviour mb in list) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!IsLive(mb) || (deferDepth > 0 && !mb.awoken)) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && !mb.isOn && IsLive(mb)) { mb.isOn = true; Call(mb, "OnEnable"); }
		}

		internal static void ActivationChanged(GameObject go, bool before)
		{
			bool after = go.activeInHierarchy;
			if (before == after) return;
			foreach (GameObject g in Subtree(go).ToList())
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (after) Wake(mb);
					else Disable(mb);
				}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null) return;
			if (mb.enabled) Wake(mb);
			else Disable(mb);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, false);
			if (m != null && m.GetParameters().Length == 0) Invoke(mb, m, null);
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return; }
			IEnumerator routine = result as IEnumerator;
			if (routine != null) StartCoroutine(mb, routine);
		}

		static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// The most derived method of that name, of any access; with a value, one that takes a parameter comes first.
		internal static MethodInfo FindMethod(Type type, string name, bool withValue)
		{
			string key = type.FullName + "." + name + withValue;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo[] all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				found = all.OrderBy(m => m.GetParameters().Length == (withValue ? 1 : 0) ? 0 : 1).FirstOrDefault();
			}
			methods[key] = found;
			return found;
		}

		// ---------------------------------------------------------------- messages
		internal static void SendMessage(GameObject go, string name, object value, bool withValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				{
					MethodInfo m = FindMethod(mb.GetType(), name, withValue);
					if (m == null || mb.destroyed) continue;
					received = true;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) { Invoke(mb, m, null); continue; }
					if (!withValue || (value == null ? ps[0].ParameterType.IsValueType : !ps[0].ParameterType.IsInstanceOfType(value)))
					{
						Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + "\nCalling function " + name
							+ " with " + (withValue ? "a " + (value == null ? "null" : value.GetType().Name) : "no") + " parameter but the function requires a " + ps[0].ParameterType.Name + ".");
						continue;
					}
					Invoke(mb, m, new object[] { value });
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---------------------------------------------------------------- invokes and coroutines
		internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Any(i => i.owner == owner && i.method == method);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!IsLive(owner))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { co.done = true; return; }
			object y = co.routine.Current;
			co.waitFor = null;
			co.waitUntil = time + 1e-5;
			if (y is WaitForSeconds) co.waitUntil = time + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine) co.waitFor = y;
			else if (y is IEnumerator) co.waitFor = StartCoroutine(co.owner, (IEnumerator)y);
		}
	}
}
