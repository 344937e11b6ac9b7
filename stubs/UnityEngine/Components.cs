// Stand-in for the Unity engine's built-in components and assets: cameras, renderers, text, physics bodies
// and contacts, particles, lights, legacy Animation, Animator, audio, UI Text/Image, UnityEvent, and the
// Rendering and Analytics pieces the scripts name. Nothing is drawn, heard or simulated; each keeps the
// state the scripts read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object { public Texture mainTexture; }
	public class Texture : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { public float length; }
	public struct CharacterInfo { }
	public class Font : Object
	{
		public CharacterInfo[] characterInfo = new CharacterInfo[0];
		public Material material = new Material();
	}
	public class AnimationCurve
	{
		public readonly List<KeyValuePair<float, float>> keys = new List<KeyValuePair<float, float>>();
		public int AddKey(float _time, float _value) { keys.Add(new KeyValuePair<float, float>(_time, _value)); return keys.Count - 1; }
	}
	public class AnimationClip : Object
	{
		public float length;
		public readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();
		public void SetCurve(string _relativePath, Type _type, string _propertyName, AnimationCurve _curve)
		{
			curves[_relativePath + "/" + _type.Name + "." + _propertyName] = _curve;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// A new camera is orthographic here, while in Unity a new camera starts in perspective.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public Color backgroundColor;
		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		Vector3 Local(Vector3 _world) { return Quaternion.Inverse(transform.rotation) * (_world - transform.position); }
		float HalfHeight(float _depth) { return orthographic ? orthographicSize : _depth * (float)Math.Tan(fieldOfView * Math.PI / 360); }
		public Vector3 WorldToScreenPoint(Vector3 _position)
		{
			Vector3 l = Local(_position);
			float h = HalfHeight(l.z), w = h * aspect;
			return new Vector3((l.x / w * 0.5f + 0.5f) * Screen.width, (l.y / h * 0.5f + 0.5f) * Screen.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 _position)
		{
			float h = HalfHeight(_position.z), w = h * aspect;
			Vector3 l = new Vector3((_position.x / Screen.width - 0.5f) * 2 * w, (_position.y / Screen.height - 0.5f) * 2 * h, _position.z);
			return transform.position + transform.rotation * l;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
		public bool receiveShadows = true;
		public string sortingLayerName = "Default";
		/// <summary>World box: a text mesh is as wide as its text, anything else as its scale.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				TextMesh tm = GetComponent<TextMesh>();
				if (tm != null) s = new Vector3(tm.text.Length * tm.characterSize * 0.5f * s.x, tm.characterSize * s.y, 0);
				return new Bounds(transform.position, s);
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Vector2 size = new Vector2(1, 1);
	}
	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Font font = new Font();
		public float characterSize = 1f;
	}
	public class Canvas : Behaviour { public Camera worldCamera; }
	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}
	public class ParticleSystem : Component
	{
		/// <summary>How many particles were emitted in all.</summary>
		public int emitted;
		public void Emit(int _count) { emitted += _count; }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	/// <summary>Not simulated: forces change the velocities a body of mass 1 keeps; nothing moves by itself.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		Vector3 _angularVelocity;
		float _maxAngularVelocity = 7f;
		public bool isKinematic;
		public Vector3 angularVelocity { get { return _angularVelocity; } set { _angularVelocity = Clamp(value); } }
		public float maxAngularVelocity { get { return _maxAngularVelocity; } set { _maxAngularVelocity = value; angularVelocity = _angularVelocity; } }
		Vector3 Clamp(Vector3 _v) { return _v.magnitude > _maxAngularVelocity ? _v.normalized * _maxAngularVelocity : _v; }
		Vector3 Change(Vector3 _f, ForceMode _mode)
		{
			switch (_mode)
			{
				case ForceMode.Force: return _f * Time.fixedDeltaTime;
				case ForceMode.Acceleration: return _f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return _f;
				default: return _f;
			}
		}
		public void AddForce(Vector3 _force) { AddForce(_force, ForceMode.Force); }
		public void AddForce(Vector3 _force, ForceMode _mode) { if (!isKinematic) velocity += Change(_force, _mode); }
		public void AddTorque(Vector3 _torque) { AddTorque(_torque, ForceMode.Force); }
		public void AddTorque(float _x, float _y, float _z) { AddTorque(new Vector3(_x, _y, _z), ForceMode.Force); }
		public void AddTorque(Vector3 _torque, ForceMode _mode) { if (!isKinematic) angularVelocity += Change(_torque, _mode); }
		public void AddRelativeTorque(Vector3 _torque, ForceMode _mode) { AddTorque(transform.rotation * _torque, _mode); }
	}
	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider { }
	public struct ContactPoint
	{
		public Vector3 point, normal;
		public ContactPoint(Vector3 _point, Vector3 _normal) { point = _point; normal = _normal; }
	}
	/// <summary>A contact as the physics engine would report it; the host builds it.</summary>
	public class Collision
	{
		public Collision(Collider _collider, params ContactPoint[] _contacts) { collider = _collider; contacts = _contacts; }
		public Collider collider { get; private set; }
		public ContactPoint[] contacts { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	/// <summary>Legacy animation: its clip plays for its length in game time; any other name, having no
	/// clip here, ends by the next frame.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		bool playing;
		float playEnd;
		int playFrame;
		/// <summary>Names played so far, in order.</summary>
		public readonly List<string> played = new List<string>();
		public bool Play() { return Play(clip != null ? clip.name : string.Empty); }
		public bool Play(string _name)
		{
			AnimationClip c = clip != null && clip.name == _name ? clip : null;
			played.Add(_name);
			playing = true;
			playFrame = Engine.frame;
			playEnd = Time.time + (c != null ? c.length : 0);
			// Returns true even for a name with no clip, while Unity's Play returns false when it
			// cannot play the named animation.
			return true;
		}
		public void Stop() { playing = false; }
		public bool isPlaying { get { return playing && (Time.time < playEnd || Engine.frame == playFrame); } }
	}
	/// <summary>Records the triggers it is given.</summary>
	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string>();
		public void SetTrigger(string _name) { triggers.Add(_name); }
	}
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float _volume = 1f;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }
		/// <summary>
		/// isPlaying stays true until Stop, whatever the clip's length. In Unity it turns false
		/// once a clip that does not loop ends.
		/// </summary>
		public void Play() { if (gameObject.activeInHierarchy && enabled) isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction _call) { listeners.Add(_call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
		internal UnityEvent CopyWith(Func<Delegate, Delegate> _remap)
		{
			UnityEvent e = new UnityEvent();
			foreach (UnityAction a in listeners) e.listeners.Add((UnityAction)_remap(a));
			return e;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}
	public class Text : Graphic
	{
		public string text = string.Empty;
		public Font font = new Font();
		public int fontSize = 14;
		/// <summary>Width the text would take: about 0.6 of the font size a character.</summary>
		public float preferredWidth { get { return text.Length * fontSize * 0.6f; } }
	}
	public class Image : Graphic { public Sprite sprite; }
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }
	public static class Analytics
	{
		/// <summary>Prints the event and its data.</summary>
		public static AnalyticsResult CustomEvent(string _name, IDictionary<string, object> _data)
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, object> p in _data) parts.Add(p.Key + "=" + p.Value);
			Engine.Print("Analytics: " + _name + " {" + string.Join(", ", parts) + "}");
			return AnalyticsResult.Ok;
		}
	}
}
