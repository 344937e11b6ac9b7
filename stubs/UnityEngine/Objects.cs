// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform. Lifetime rules follow shared/STANDIN.md; the frame loop lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = string.Empty;
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object _o) { return ReferenceEquals(_o, null) || _o.destroyed; }
		public static bool operator ==(Object _a, Object _b)
		{
			bool an = IsNull(_a), bn = IsNull(_b);
			if (an || bn) return an && bn;
			return ReferenceEquals(_a, _b);
		}
		public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }
		public static implicit operator bool(Object _o) { return !IsNull(_o); }
		/// <summary>
		/// Compares references only, so a destroyed object is not Equals(null) here, unlike Unity,
		/// where Equals treats a destroyed object as null just as == does.
		/// </summary>
		public override bool Equals(object _o) { return ReferenceEquals(this, _o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Gives the bare name, whereas Unity appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		public static T Instantiate<T>(T _original) where T : Object { return Engine.Clone(_original, null, true, null, null); }
		public static T Instantiate<T>(T _original, Transform _parent) where T : Object { return Engine.Clone(_original, _parent, false, null, null); }
		public static T Instantiate<T>(T _original, Transform _parent, bool _worldPositionStays) where T : Object { return Engine.Clone(_original, _parent, _worldPositionStays, null, null); }
		public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Object { return Engine.Clone(_original, null, true, _position, _rotation); }
		public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation, Transform _parent) where T : Object { return Engine.Clone(_original, _parent, true, _position, _rotation); }
		public static void Destroy(Object _obj) { Engine.DestroyLater(_obj, 0); }
		public static void Destroy(Object _obj, float _t) { Engine.DestroyLater(_obj, _t); }
		public static void DestroyImmediate(Object _obj) { Engine.DestroyNow(_obj); }
		public static void DontDestroyOnLoad(Object _obj)
		{
			// Marks the whole root as persistent even when given a child, whereas Unity's
			// DontDestroyOnLoad works only on root objects and warns otherwise.
			GameObject go = _obj as GameObject ?? (_obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.persistent = true;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type _type)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (!c.destroyed && _type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, persistent, prefab;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string _name)
		{
			name = _name;
			transform = new Transform();
			Attach(transform);
			Engine.Register(this);
		}
		internal void Attach(Component _c)
		{
			_c.gameObject = this;
			components.Add(_c);
		}
		public bool activeSelf { get { return activeSelfValue; } }
		internal bool IsAsset { get { return transform.root.gameObject.prefab; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfValue) return false;
				Transform p = transform.parent;
				return p == null ? !prefab : p.gameObject.activeInHierarchy;
			}
		}
		public void SetActive(bool _value)
		{
			if (activeSelfValue == _value) return;
			bool was = activeInHierarchy;
			activeSelfValue = _value;
			Engine.ActiveChanged(this, was);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type _type)
		{
			if (_type == typeof(RectTransform)) return MakeRect();
			if (typeof(UI.Graphic).IsAssignableFrom(_type)) MakeRect();
			Component c = (Component)Activator.CreateInstance(_type, true);
			Attach(c);
			Engine.SerializedDefaults(c);
			Engine.Added(c);
			return c;
		}
		internal RectTransform MakeRect()
		{
			if (transform is RectTransform) return (RectTransform)transform;
			RectTransform rt = new RectTransform();
			rt.CopyFrom(transform);
			components[0] = rt;
			rt.gameObject = this;
			transform = rt;
			return rt;
		}
		public T GetComponent<T>() { object c = GetComponent(typeof(T)); return c == null ? default(T) : (T)c; }
		public Component GetComponent(Type _type)
		{
			foreach (Component c in components)
				if (!c.destroyed && _type.IsInstanceOfType(c)) return c;
			return null;
		}
		public static GameObject Find(string _name)
		{
			// Matches the whole name exactly, whereas Unity's Find also accepts a slash-separated
			// path through the hierarchy.
			foreach (GameObject go in Engine.SceneObjects())
				if (go.name == _name && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>Calls the named method on every component that has one, private ones included.</summary>
		public void SendMessage(string _methodName) { SendMessage(_methodName, null); }
		public void SendMessage(string _methodName, object _value)
		{
			// Sends to components even when the object is inactive, whereas Unity does not send
			// messages to inactive objects.
			foreach (Component c in components.ToArray())
				if (!c.destroyed) Engine.Call(c, _methodName, _value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		internal bool awoken, started;
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator _routine) { return Engine.StartRoutine(this, _routine); }
		public void StopCoroutine(IEnumerator _routine) { Engine.StopRoutine(_routine); }
		public void StopAllCoroutines() { Engine.StopRoutines(this); }
		public static void print(object _message) { Debug.Log(_message); }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		internal void CopyFrom(Transform _t)
		{
			localPosition = _t.localPosition; localRotation = _t.localRotation; localScale = _t.localScale;
			_parent = _t._parent;
			if (_parent != null) _parent.children[_parent.children.IndexOf(_t)] = this;
			children.AddRange(_t.children);
			foreach (Transform c in children) c._parent = this;
		}
		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public void SetParent(Transform _p, bool _worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (_parent != null) _parent.children.Remove(this);
			_parent = _p;
			if (_p != null) _p.children.Add(this);
			if (_worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = _p == null ? Vector3.one : _p.lossyScale;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			Engine.ActiveChanged(gameObject, wasActive);
		}
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int _i) { return children[_i]; }
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 TransformPoint(Vector3 _p)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, _p);
			return _parent == null ? p : _parent.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 _p)
		{
			Vector3 p = (_parent == null ? _p : _parent.InverseTransformPoint(_p)) - localPosition;
			p = Quaternion.Inverse(localRotation) * p;
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
		public void Rotate(Vector3 _eulers) { Rotate(_eulers, Space.Self); }
		public void Rotate(Vector3 _eulers, Space _relativeTo)
		{
			if (_relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(_eulers);
			else rotation = Quaternion.Euler(_eulers) * rotation;
		}
		public void Rotate(float _x, float _y, float _z) { Rotate(new Vector3(_x, _y, _z), Space.Self); }
		public void Rotate(float _x, float _y, float _z, Space _relativeTo) { Rotate(new Vector3(_x, _y, _z), _relativeTo); }
		public void Translate(Vector3 _t) { Translate(_t, Space.Self); }
		public void Translate(Vector3 _t, Space _relativeTo) { position += _relativeTo == Space.Self ? rotation * _t : _t; }
		public void Translate(float _x, float _y, float _z) { Translate(new Vector3(_x, _y, _z), Space.Self); }
	}

	public sealed class RectTransform : Transform
	{
		/// <summary>
		/// Reads and writes localPosition directly, whereas Unity measures anchoredPosition from
		/// the anchors, so the two agree only when the anchors meet at the parent's centre and the
		/// pivot is centred.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	/// <summary>
	/// The header text is discarded here, whereas Unity keeps it in the attribute's header field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string _header) { } }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float _seconds) { seconds = _seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int yieldFrame;
		internal float waitUntil;
		internal Coroutine waitFor;
	}
}
