// Stand-in for the Unity engine's player loop and its static services (Time, Input, Screen, Application,
// SceneManager, Debug, Gizmos, Resources, QualitySettings, RemoteSettings). Engine is the host's part:
// it runs frames, builds scenes registered by name, feeds input and gives blank placeholders for the
// art a scene would hold. Unity itself is not here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static List<Action> later = new List<Action>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static int buildDepth;
		static List<Component> deferred = new List<Component>();
		static string pendingScene;
		static float fixedAccumulator;
		internal static int frame;
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		/// <summary>Every line the game and the stand-ins printed since the last Reset.</summary>
		public static readonly List<string> Output = new List<string>();
		/// <summary>Exceptions that scripts threw in engine messages (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool QuitRequested { get; internal set; }
		public static SystemLanguage SystemLanguage = SystemLanguage.English;
		static readonly List<Action> resetHooks = new List<Action>();
		/// <summary>For the SDK stand-ins: clears their static state on every Reset.</summary>
		public static void OnReset(Action _hook) { resetHooks.Add(_hook); }

		#region Host
		/// <summary>Destroys everything and resets time, input, scenes and the data folder setting.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); routines.Clear(); pendingDestroy.Clear(); later.Clear(); deferred.Clear();
			scenes.Clear(); resources.Clear(); Output.Clear(); Exceptions.Clear();
			buildDepth = 0; pendingScene = null; fixedAccumulator = 0; frame = 0; QuitRequested = false;
			Time.Reset(); Input.Reset(); Screen.SetResolution(1920, 1080, true);
			SceneManager.activeScene = string.Empty; QualitySettings.level = 3;
			SystemLanguage = SystemLanguage.English;
			Application.persistentDataPathValue = null;
			foreach (Action hook in resetHooks) hook();
		}
		public static void SetPersistentDataPath(string _path) { Application.persistentDataPathValue = _path; }
		/// <summary>Builds objects as a scene file would: nothing wakes until the whole build is done.</summary>
		public static void Build(Action _build)
		{
			buildDepth++;
			try { _build(); }
			finally { buildDepth--; }
			if (buildDepth == 0) WakeDeferred();
		}
		public static void RegisterScene(string _name, Action _builder) { scenes[_name] = _builder; }
		public static void RegisterResource(string _path, Object _asset) { resources[_path] = _asset; }
		/// <summary>A prefab asset: it never wakes or updates; Instantiate makes live copies of it.</summary>
		public static GameObject Prefab(string _name)
		{
			GameObject go = new GameObject(_name);
			go.prefab = true;
			return go;
		}
		/// <summary>Runs an action at the start of the next frame (the SDK stand-ins use it for answers that come later).</summary>
		public static void Later(Action _action) { later.Add(_action); }

		/// <summary>
		/// Gives every unassigned serialized field of an engine type a blank placeholder, as a scene with
		/// missing art would: a component gets a new child object holding it, a GameObject an empty child,
		/// an asset a blank asset, an array of assets one blank entry. Project types are left to the host.
		/// </summary>
		public static T Fill<T>(T _component) where T : Component
		{
			foreach (FieldInfo f in SerializedFields(_component.GetType()))
			{
				object v = f.GetValue(_component);
				if (!(v == null || (v is Object o && o == null) || (v is Array a && a.Length == 0))) continue;
				Type t = f.FieldType;
				if (t.IsArray && IsAsset(t.GetElementType()))
				{
					Array arr = Array.CreateInstance(t.GetElementType(), 1);
					arr.SetValue(Activator.CreateInstance(t.GetElementType()), 0);
					f.SetValue(_component, arr);
				}
				else if (IsAsset(t)) f.SetValue(_component, Activator.CreateInstance(t));
				else if (t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && IsEngineType(t)))
				{
					GameObject child = new GameObject(f.Name);
					child.transform.SetParent(_component.transform, false);
					if (t == typeof(GameObject)) f.SetValue(_component, child);
					else if (t == typeof(Transform)) f.SetValue(_component, child.transform);
					else f.SetValue(_component, child.AddComponent(Concrete(t)));
				}
			}
			return _component;
		}
		static bool IsEngineType(Type _t) { return _t.Namespace != null && _t.Namespace.StartsWith("UnityEngine"); }
		static bool IsAsset(Type _t) { return typeof(Object).IsAssignableFrom(_t) && !typeof(Component).IsAssignableFrom(_t) && _t != typeof(GameObject) && IsEngineType(_t) && !_t.IsAbstract; }
		static Type Concrete(Type _t)
		{
			if (_t == typeof(Renderer)) return typeof(MeshRenderer);
			if (_t == typeof(Collider)) return typeof(BoxCollider);
			return _t;
		}

		public static void Frames(int _count, float _dt = 1f / 60f) { for (int i = 0; i < _count && !QuitRequested; i++) Frame(_dt); }
		/// <summary>Runs frames until the given span of real (unscaled) time has passed.</summary>
		public static void Seconds(float _seconds, float _dt = 1f / 60f)
		{
			int n = (int)Math.Ceiling(_seconds / _dt - 1e-4);
			Frames(n, _dt);
		}
		/// <summary>One frame of the player loop: starts, fixed steps, updates, coroutines, late updates, then
		/// deferred destruction and scene loading.</summary>
		public static void Frame(float _dt = 1f / 60f)
		{
			frame++;
			Input.NextFrame();
			Time.deltaTime = _dt * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Action> now = later; later = new List<Action>();
			foreach (Action a in now) Guard(a);
			foreach (MonoBehaviour b in Behaviours())
				if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			float frameDelta = Time.deltaTime;
			fixedAccumulator += frameDelta;
			while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				// Time.time keeps the frame's value through these fixed steps, unlike Unity, where
				// it reads the fixed time inside FixedUpdate.
				Time.deltaTime = Time.fixedDeltaTime;
				RunMessage("FixedUpdate");
			}
			Time.deltaTime = frameDelta;
			RunMessage("Update");
			foreach (Coroutine r in routines.ToArray())
				if (!r.done && Ready(r)) Step(r);
			routines.RemoveAll(r => r.done);
			RunMessage("LateUpdate");
			foreach (KeyValuePair<Object, float> p in pendingDestroy.ToArray())
				if (p.Value <= Time.time)
				{
					pendingDestroy.Remove(p);
					DestroyNow(p.Key);
				}
			if (pendingScene != null) LoadPendingScene();
		}
		public static void Key(KeyCode _key) { Input.next.keysDown.Add(_key); Input.next.keys.Add(_key); }
		public static void HoldKey(KeyCode _key) { Input.next.keys.Add(_key); }
		public static void Click(Vector3 _position, int _button = 0)
		{
			Input.next.mouseDown.Add(_button); Input.next.mouse.Add(_button); Input.mousePosition = _position;
		}
		public static void HoldMouse(Vector3 _position, int _button = 0) { Input.next.mouse.Add(_button); Input.mousePosition = _position; }
		public static void ReleaseMouse(Vector3 _position, int _button = 0) { Input.next.mouseUp.Add(_button); Input.mousePosition = _position; }
		public static void Touch(TouchPhase _phase, Vector2 _position) { Input.next.touches.Add(new Touch { phase = _phase, position = _position }); }
		public static void Axis(string _name, float _value) { Input.next.axes[_name] = _value; }
		#endregion

		#region Objects
		internal static void Register(GameObject _go) { objects.Add(_go); }
		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.IsAsset) yield return go;
		}
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b) yield return b;
		}
		static void RunMessage(string _message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, _message, null);
		}
		internal static void Added(Component _c)
		{
			if (buildDepth > 0) { deferred.Add(_c); return; }
			if (_c.gameObject.activeInHierarchy) Wake(_c);
		}
		static void WakeDeferred()
		{
			List<Component> list = deferred; deferred = new List<Component>();
			foreach (Component c in list)
				if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
		}
		static void Wake(Component _c)
		{
			if (_c.awoken || _c.destroyed) return;
			_c.awoken = true;
			if (!(_c is MonoBehaviour b)) return;
			Call(b, "Awake", null);
			if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
		}
		internal static void ActiveChanged(GameObject _go, bool _was)
		{
			bool now = _go.activeInHierarchy;
			if (_was == now) return;
			List<Component> all = new List<Component>();
			Collect(_go, all);
			foreach (Component c in all)
			{
				if (c.destroyed) continue;
				if (now)
				{
					if (buildDepth > 0 && !c.awoken) { if (!deferred.Contains(c)) deferred.Add(c); }
					else if (!c.awoken) Wake(c);
					else if (c is Behaviour b && b.enabled) Call(c, "OnEnable", null);
				}
				else
				{
					if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable", null);
					foreach (Coroutine r in routines) if (r.owner == c) r.done = true;
				}
			}
		}
		static void Collect(GameObject _go, List<Component> _list)
		{
			_list.AddRange(_go.components);
			foreach (Transform child in _go.transform.children.ToArray()) Collect(child.gameObject, _list);
		}
		internal static void DestroyLater(Object _obj, float _t)
		{
			if (_obj == null) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(_obj, Time.time + _t));
		}
		internal static void DestroyNow(Object _obj)
		{
			if (_obj == null) return;
			if (_obj is Transform t) _obj = t.gameObject;
			if (_obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) Teardown(c, active);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (_obj is Component c)
			{
				Teardown(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else _obj.destroyed = true;
		}
		static void Teardown(Component _c, bool _active)
		{
			if (_c.destroyed) return;
			if (_c.awoken && _active && _c is Behaviour b && b.enabled) Call(_c, "OnDisable", null);
			if (_c.awoken) Call(_c, "OnDestroy", null);
			_c.destroyed = true;
			foreach (Coroutine r in routines) if (r.owner == _c) r.done = true;
		}
		internal static void LoadScene(string _name) { pendingScene = _name; }
		static void LoadPendingScene()
		{
			string name = pendingScene; pendingScene = null;
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null && !go.transform.root.gameObject.persistent) DestroyNow(go);
			SceneManager.activeScene = name;
			Action builder;
			if (scenes.TryGetValue(name, out builder)) Build(builder);
		}
		#endregion

		#region Messages
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static void Call(Component _c, string _name, object _arg)
		{
			Type type = _c.GetType();
			string key = type.FullName + ":" + _name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == _name && mi.GetParameters().Length <= 1) { m = mi; break; }
				methods[key] = m;
			}
			if (m == null) return;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { _arg };
			try { m.Invoke(_c, args); }
			catch (TargetInvocationException e) { Fault(e.InnerException); }
		}
		static void Guard(Action _a)
		{
			try { _a(); }
			catch (Exception e) { Fault(e); }
		}
		static void Fault(Exception _e)
		{
			Exceptions.Add(_e);
			Print(_e.GetType().Name + ": " + _e.Message + "\n" + _e.StackTrace);
		}
		internal static void Print(string _line)
		{
			Output.Add(_line);
			Console.WriteLine(_line);
		}
		#endregion

		#region Coroutines
		internal static Coroutine StartRoutine(MonoBehaviour _owner, IEnumerator _routine)
		{
			Coroutine r = new Coroutine { owner = _owner, root = _routine };
			r.stack.Push(_routine);
			routines.Add(r);
			Step(r);
			return r;
		}
		internal static void StopRoutine(IEnumerator _routine)
		{
			foreach (Coroutine r in routines) if (r.root == _routine) r.done = true;
		}
		internal static void StopRoutines(MonoBehaviour _owner)
		{
			foreach (Coroutine r in routines) if ((object)r.owner == _owner) r.done = true;
		}
		static bool Ready(Coroutine _r)
		{
			if (_r.owner == null) { _r.done = true; return false; }
			if (frame <= _r.yieldFrame) return false;
			if (_r.waitFor != null) return _r.waitFor.done;
			return Time.time >= _r.waitUntil;
		}
		static void Step(Coroutine _r)
		{
			_r.waitFor = null; _r.waitUntil = 0;
			while (!_r.done)
			{
				IEnumerator top = _r.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Fault(e); _r.done = true; return; }
				if (!moved)
				{
					_r.stack.Pop();
					if (_r.stack.Count == 0) _r.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { _r.stack.Push(nested); continue; }
				_r.yieldFrame = frame;
				if (y is WaitForSeconds w) _r.waitUntil = Time.time + w.seconds;
				else if (y is Coroutine c) _r.waitFor = c;
				return;
			}
		}
		#endregion

		#region Serialization
		static Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
		internal static List<FieldInfo> SerializedFields(Type _type)
		{
			List<FieldInfo> list;
			if (fieldCache.TryGetValue(_type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = _type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && Serializable(f.FieldType))
						list.Add(f);
			fieldCache[_type] = list;
			return list;
		}
		static bool Serializable(Type _t)
		{
			if (_t.IsPrimitive || _t.IsEnum || _t == typeof(string) || typeof(Object).IsAssignableFrom(_t)) return true;
			// Value types count only from the UnityEngine namespace. A project struct marked
			// Serializable is therefore neither copied by Instantiate nor given defaults here,
			// though Unity serializes it.
			if (_t.IsValueType) return _t.Namespace == "UnityEngine";
			if (typeof(Events.UnityEvent).IsAssignableFrom(_t)) return true;
			if (_t.IsArray) return Serializable(_t.GetElementType());
			if (_t.IsGenericType && _t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(_t.GetGenericArguments()[0]);
			return _t.IsClass && _t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(_t);
		}
		/// <summary>As Unity's serializer leaves a new component: null lists, arrays, strings, events and
		/// serializable classes become empty ones.</summary>
		internal static void SerializedDefaults(object _target)
		{
			foreach (FieldInfo f in SerializedFields(_target.GetType()))
			{
				if (f.GetValue(_target) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(_target, string.Empty);
				else if (t.IsArray) f.SetValue(_target, Array.CreateInstance(t.GetElementType(), 0));
				else if (!typeof(Object).IsAssignableFrom(t) && t.IsClass && t.GetConstructor(Type.EmptyTypes) != null && !(_target.GetType() == t))
					f.SetValue(_target, Activator.CreateInstance(t));
			}
		}
		internal static T Clone<T>(T _original, Transform _parent, bool _worldStays, Vector3? _position, Quaternion? _rotation) where T : Object
		{
			if (_original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = _original as GameObject ?? ((Component)(Object)_original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			buildDepth++;
			GameObject copy;
			try
			{
				copy = CopyHierarchy(source, map);
				foreach (KeyValuePair<Object, Object> p in new List<KeyValuePair<Object, Object>>(map))
					if (p.Key is Component && !(p.Key is Transform))
						foreach (FieldInfo f in SerializedFields(p.Key.GetType()))
							f.SetValue(p.Value, CopyValue(f.GetValue(p.Key), map));
				copy.name = source.name + "(Clone)";
				copy.transform.SetParent(_parent, false);
				if (_position.HasValue) { copy.transform.position = _position.Value; copy.transform.rotation = _rotation.Value; }
				else if (_parent != null && _worldStays) { copy.transform.position = source.transform.position; copy.transform.rotation = source.transform.rotation; }
			}
			finally { buildDepth--; }
			if (buildDepth == 0) WakeDeferred();
			return _original is GameObject ? (T)(Object)copy : (T)map[_original];
		}
		static GameObject CopyHierarchy(GameObject _source, Dictionary<Object, Object> _map)
		{
			GameObject go = new GameObject(_source.name) { layer = _source.layer, tag = _source.tag };
			go.activeSelfValue = _source.activeSelfValue;
			if (_source.transform is RectTransform) go.MakeRect();
			go.transform.localPosition = _source.transform.localPosition;
			go.transform.localRotation = _source.transform.localRotation;
			go.transform.localScale = _source.transform.localScale;
			_map[_source] = go; _map[_source.transform] = go.transform;
			foreach (Component c in _source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
				_map[c] = n;
				deferred.Add(n);
			}
			foreach (Transform child in _source.transform.children)
				CopyHierarchy(child.gameObject, _map).transform.SetParent(go.transform, false);
			return go;
		}
		static object CopyValue(object _v, Dictionary<Object, Object> _map)
		{
			if (_v == null) return null;
			if (_v is Object o) { Object m; return _map.TryGetValue(o, out m) ? m : o; }
			Type t = _v.GetType();
			if (t.IsValueType || _v is string) return _v;
			if (_v is Events.UnityEvent e) return e.CopyWith(d => d.Target is Object to && _map.ContainsKey(to) ? Delegate.CreateDelegate(d.GetType(), _map[to], d.Method) : d);
			if (_v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), _map), i);
				return n;
			}
			if (_v is IList l && t.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object i in l) n.Add(CopyValue(i, _map));
				return n;
			}
			object copy = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in SerializedFields(t)) f.SetValue(copy, CopyValue(f.GetValue(_v), _map));
			return copy;
		}
		#endregion
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		internal static void Reset() { deltaTime = 0; time = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None, Space, Escape, Return,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	/// <summary>Input the host set for the current frame only.</summary>
	public static class Input
	{
		internal class State
		{
			public HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
			public HashSet<int> mouseDown = new HashSet<int>(), mouse = new HashSet<int>(), mouseUp = new HashSet<int>();
			public List<Touch> touches = new List<Touch>();
			public Dictionary<string, float> axes = new Dictionary<string, float>();
		}
		internal static State next = new State(), current = new State();
		internal static void Reset() { next = new State(); current = new State(); mousePosition = Vector3.zero; }
		internal static void NextFrame() { current = next; next = new State(); }
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get { return current.touches.ToArray(); } }
		public static bool GetKeyDown(KeyCode _key) { return current.keysDown.Contains(_key); }
		public static bool GetKey(KeyCode _key) { return current.keys.Contains(_key); }
		public static bool GetMouseButtonDown(int _button) { return current.mouseDown.Contains(_button); }
		public static bool GetMouseButton(int _button) { return current.mouse.Contains(_button); }
		public static bool GetMouseButtonUp(int _button) { return current.mouseUp.Contains(_button); }
		/// <summary>
		/// Gives exactly the value the host set for this frame, and 0 on any other frame. Unity
		/// smooths keyboard axes and throws on an axis name that is not set up in its input
		/// settings.
		/// </summary>
		public static float GetAxis(string _name) { float v; return current.axes.TryGetValue(_name, out v) ? v : 0; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		/// <summary>
		/// The fullscreen argument is ignored here, while Unity also applies it to the screen mode.
		/// </summary>
		public static void SetResolution(int _width, int _height, bool _fullscreen) { width = _width; height = _height; }
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
		Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
		ChineseTraditional, Unknown
	}

	public static class Application
	{
		internal static string persistentDataPathValue;
		public static string persistentDataPath
		{
			get
			{
				string p = persistentDataPathValue ?? Path.GetFullPath("persistent");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static SystemLanguage systemLanguage { get { return Engine.SystemLanguage; } }
		/// <summary>No package identifier here: the stand-in is not an installed package.</summary>
		public static string identifier { get { return string.Empty; } }
		/// <summary>
		/// Frame never reads this. The host picks each frame's length through the dt it passes.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;
		public static void OpenURL(string _url) { Engine.Print("OpenURL: " + _url); }
		/// <summary>
		/// Here quitting only raises QuitRequested, which stops Frames and Seconds. Objects stay
		/// alive and no OnApplicationQuit message is sent, unlike Unity.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; Engine.Print("Application.Quit"); }
		public static void LoadLevel(string _name) { SceneManager.LoadScene(_name); }
		/// <summary>
		/// The index is the order in which names were first loaded or looked up, not the
		/// build-settings order Unity uses.
		/// </summary>
		public static void LoadLevel(int _index) { SceneManager.LoadScene(SceneManager.NameOf(_index)); }
		public static int loadedLevel { get { return SceneManager.IndexOf(SceneManager.activeScene); } }
		public static string loadedLevelName { get { return SceneManager.activeScene; } }
	}

	public static class Debug
	{
		public static void Log(object _message) { Engine.Print(_message == null ? "Null" : _message.ToString()); }
		/// <summary>
		/// Warnings and errors print as plain lines, without the log type Unity attaches to them.
		/// </summary>
		public static void LogWarning(object _message) { Log(_message); }
		public static void LogError(object _message) { Log(_message); }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 _from, Vector3 _to) { }
		public static void DrawWireSphere(Vector3 _center, float _radius) { }
		public static void DrawWireCube(Vector3 _center, Vector3 _size) { }
	}

	public class AsyncOperation : YieldInstruction { }
	public static class Resources
	{
		public static Object Load(string _path, Type _type)
		{
			Object o;
			return Engine.resources.TryGetValue(_path, out o) && _type.IsInstanceOfType(o) ? o : null;
		}
		/// <summary>
		/// Nothing is unloaded here. A coroutine that yields this operation resumes on the next
		/// frame.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class QualitySettings
	{
		internal static int level = 3;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int _index) { level = Math.Max(0, Math.Min(5, _index)); }
		public static void IncreaseLevel() { SetQualityLevel(level + 1); }
		public static void DecreaseLevel() { SetQualityLevel(level - 1); }
	}

	/// <summary>Nothing is fetched here, so the code's defaults apply.</summary>
	public static class RemoteSettings
	{
		public static int GetInt(string _key) { return 0; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static string activeScene = string.Empty;
		static readonly List<string> known = new List<string>();
		internal static int IndexOf(string _name) { if (!known.Contains(_name)) known.Add(_name); return known.IndexOf(_name); }
		internal static string NameOf(int _index) { return _index >= 0 && _index < known.Count ? known[_index] : string.Empty; }
		/// <summary>At the end of the frame every object not kept is destroyed and the host builds the named scene.</summary>
		public static void LoadScene(string _name) { IndexOf(_name); Engine.LoadScene(_name); }
	}
}
