// Stand-in for the Unity engine (Unity 3 API), which is not on this machine.
// It holds only what the game's scripts use and what a host needs to drive them:
// objects and components, a frame loop the host calls (Engine.Frame), scenes the
// host registers in code (Engine.RegisterScene), prefabs, messages, coroutines,
// box colliders, input set by the host, PlayerPrefs kept in a file. It draws nothing:
// GUI calls are recorded so that the host can read what would be shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		/// <summary>
		/// Compares the two components exactly, unlike Unity, which counts vectors within a small
		/// distance of each other as equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
		public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		/// <summary>
		/// Compares all four channels exactly, unlike Unity, which compares colors as Vector4
		/// values with a small tolerance.
		/// </summary>
		public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
		/// <summary>
		/// Returns the conjugate, which is the inverse only for a unit quaternion; Unity also
		/// divides by the squared length, so a non-unit quaternion gives a different result here.
		/// </summary>
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		static Quaternion Axis(float deg, float ax, float ay, float az)
		{
			double h = deg * Math.PI / 360;
			float s = (float)Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
		}
		// z first, then x, then y, as Unity turns them
		public static Quaternion Euler(float x, float y, float z) { return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1); }
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized, r = Vector3.Cross(up, f).normalized, u = Vector3.Cross(f, r);
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			if (trace > 0)
			{
				float s = (float)Math.Sqrt(trace + 1) * 2;
				return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, s / 4);
			}
			if (m00 > m11 && m00 > m22)
			{
				float s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2;
				return new Quaternion(s / 4, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			if (m11 > m22)
			{
				float s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2;
				return new Quaternion((m01 + m10) / s, s / 4, (m12 + m21) / s, (m02 - m20) / s);
			}
			float s2 = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2;
			return new Quaternion((m02 + m20) / s2, (m12 + m21) / s2, s2 / 4, (m10 - m01) / s2);
		}
		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * (y * z - x * w), m02 = 2 * (x * z + y * w), m22 = 1 - 2 * (x * x + y * y);
				float m10 = 2 * (x * y + z * w), m11 = 1 - 2 * (x * x + z * z);
				double ex = Math.Asin(Math.Max(-1, Math.Min(1, -m12))), ey = Math.Atan2(m02, m22), ez = Math.Atan2(m10, m11);
				Func<double, float> deg = a => (float)((a * 180 / Math.PI + 360) % 360);
				return new Vector3(deg(ex), deg(ey), deg(ez));
			}
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Matrix4x4
	{
		/// <summary>
		/// Keeps translation, rotation and scale as separate fields, not the sixteen entries that
		/// Unity's Matrix4x4 holds. Only TRS builds one, and no matrix arithmetic is available.
		/// </summary>
		public Vector3 position, scale;
		public Quaternion rotation;
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { position = pos, rotation = q, scale = s }; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0, 1); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0 at start, so each run gives the same sequence unless seed is set; Unity
		/// seeds its generator differently at start, so its runs differ.
		/// </summary>
		static System.Random _random = new System.Random(0);
		public static int seed { set { _random = new System.Random(value); } }
		/// <summary>
		/// NextDouble never returns 1, so value lies in [0, 1) and the float Range never reaches
		/// max; in Unity both value and the float Range include their upper bound.
		/// </summary>
		public static float value { get { return (float)_random.NextDouble(); } }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
	}

	public static class Time
	{
		internal static float _step;
		public static float timeScale = 1;
		public static float deltaTime { get { return _step * timeScale; } }
		public static float time;
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape, Space }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	// The host sets the input before each frame; touches and keys last one frame, the mouse until changed.
	// A touch also drives the mouse, as on a phone.
	public static class Input
	{
		static Vector3 _mouse;
		static bool _lastHeld;
		public static bool mouseHeld;
		public static Touch[] touches = new Touch[0];
		public static List<KeyCode> keys = new List<KeyCode>();
		public static Vector3 mousePosition { get { return touches.Length > 0 ? (Vector3)touches[0].position : _mouse; } set { _mouse = value; } }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// The button argument is ignored, so every button reads the same touch or mouseHeld state,
		/// whereas Unity reports each mouse button separately.
		/// </summary>
		public static bool GetMouseButton(int button) { return touches.Length > 0 ? touches[0].phase < TouchPhase.Ended : mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return touches.Length > 0 ? touches[0].phase == TouchPhase.Began : mouseHeld && !_lastHeld; }
		internal static void EndFrame() { _lastHeld = mouseHeld; touches = new Touch[0]; keys.Clear(); }
	}

	public static class PlayerPrefs
	{
		static string _path = Path.Combine(Environment.CurrentDirectory, "playerprefs.txt");
		static Dictionary<string, int> _values;
		static Dictionary<string, int> values
		{
			get
			{
				if (_values == null)
				{
					_values = new Dictionary<string, int>();
					if (File.Exists(_path))
						foreach (string line in File.ReadAllLines(_path))
						{
							int i = line.LastIndexOf('=');
							_values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
						}
				}
				return _values;
			}
		}
		public static int GetInt(string key, int defaultValue = 0) { int v; return values.TryGetValue(key, out v) ? v : defaultValue; }
		/// <summary>
		/// Each SetInt and DeleteAll rewrites the whole text file, one key=value per line; Unity
		/// keeps these values in platform storage and writes them on Save or on quit.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
		static void Save() { File.WriteAllLines(_path, values.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Application
	{
		public static string lastURL;
		/// <summary>
		/// Only records and prints the URL; unlike Unity, nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { lastURL = url; Console.WriteLine("OpenURL " + url); }
		public static void LoadLevel(string name) { Engine._pendingLevel = name; }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal IEnumerator _routine;
		internal MonoBehaviour _owner;
		internal float _until;
		internal Coroutine _waitFor;
		internal int _frame;
		internal bool _done;

		internal void Step()
		{
			_frame = Engine._frame;
			try
			{
				if (!_routine.MoveNext()) { _done = true; return; }
			}
			catch (Exception e) { _done = true; Engine.Report(e, _owner, "coroutine"); return; }
			object current = _routine.Current;
			_until = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current)._seconds : 0;
			_waitFor = current as Coroutine;
		}

		internal bool Ready { get { return _frame < Engine._frame && Time.time >= _until && (_waitFor == null || _waitFor._done); } }
	}

	public class Object
	{
		public string name;
		internal bool _destroyed;

		public static implicit operator bool(Object o) { return (object)o != null && !o._destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static void Destroy(Object obj) { if (obj) Engine._toDestroy.Add(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject._keep = true;
		}
		public static Object FindObjectOfType(Type type)
		{
			return Engine._objects.Where(g => g.live).SelectMany(g => g._components).FirstOrDefault(c => type.IsInstanceOfType(c));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> _components = new List<Component>();
		internal bool _active = true, _keep, _prefab;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine._objects.Add(this);
		}

		public bool active
		{
			get { return _active; }
			set
			{
				bool wake = value && !_active;
				_active = value;
				if (wake)
					Engine.Wake(this);
			}
		}

		internal bool isPrefab { get { return transform.root.gameObject._prefab; } }
		internal bool live { get { return _active && !_destroyed && !isPrefab; } }

		internal void Attach(Component c)
		{
			c._gameObject = this;
			_components.Add(c);
			if (c is MonoBehaviour)
				Engine._behaviours.Add((MonoBehaviour)c);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour && _active && !isPrefab)
				Engine.Awake((MonoBehaviour)c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) { return _components.FirstOrDefault(c => type.IsInstanceOfType(c) && c); }
		public Component GetComponent(string type) { return _components.FirstOrDefault(c => c.GetType().Name == type && c); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public bool CompareTag(string t) { return tag == t; }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!live)
				return;
			bool received = false;
			foreach (MonoBehaviour mb in _components.OfType<MonoBehaviour>().ToArray())
				received |= Engine.Call(mb, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver on " + name + "!");
		}

		public static GameObject Find(string name) { return Engine._objects.FirstOrDefault(g => g.name == name && g.live); }
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public Renderer renderer { get { return _gameObject.renderer; } }
		public AudioSource audio { get { return _gameObject.audio; } }
		public Collider collider { get { return _gameObject.collider; } }
		public string tag { get { return _gameObject.tag; } }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return _gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken, _started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { _routine = routine, _owner = this };
			Engine._coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 _localPosition, _localScale = Vector3.one;
		Quaternion _localRotation = Quaternion.identity;
		Transform _parent;
		internal List<Transform> _children = new List<Transform>();

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (_parent != null) _parent._children.Remove(this);
				_parent = value;
				if (value != null) value._children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }
		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, _localPosition); }
			set
			{
				if (_parent == null) { _localPosition = value; return; }
				Vector3 p = Quaternion.Inverse(_parent.rotation) * (value - _parent.position), s = _parent.lossyScale;
				_localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}
		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 up { get { return rotation * Vector3.up; } }
		public void Rotate(Vector3 eulerAngles) { _localRotation = _localRotation * Quaternion.Euler(eulerAngles); }
		public IEnumerator GetEnumerator() { return _children.ToList().GetEnumerator(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(float length) { this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		float _started = -1;
		public void Play() { _started = Time.time; }
		public void Stop() { _started = -1; }
		/// <summary>
		/// No sound is played. isPlaying only compares the scaled time since Play against
		/// clip.length, so pitch has no effect here, while in Unity pitch changes how long a clip
		/// plays.
		/// </summary>
		public bool isPlaying { get { return _started >= 0 && clip != null && Time.time - _started < clip.length; } }
	}

	// a box in world space: size times the object's scale, around its position (rotation left out)
	public class Collider : Component
	{
		public Vector3 center, size = Vector3.one;
		public bool enabled = true;
		internal Vector3 min { get { return Middle - Extents; } }
		internal Vector3 max { get { return Middle + Extents; } }
		Vector3 Middle { get { return transform.position + Vector3.Scale(center, transform.lossyScale); } }
		Vector3 Extents { get { Vector3 e = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z)); } }
		internal bool Overlaps(Collider o)
		{
			Vector3 a = min, b = max, c = o.min, d = o.max;
			return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Engine.Colliders())
			{
				// near starts at 0, so a ray whose origin lies inside a box hits it at distance 0;
				// Unity's raycast does not report colliders that contain the ray's origin.
				float near = 0, far = distance;
				Vector3 lo = c.min, hi = c.max;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] l = { lo.x, lo.y, lo.z }, h = { hi.x, hi.y, hi.z };
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(d[i]) < 1e-6f)
					{
						if (o[i] < l[i] || o[i] > h[i]) near = far + 1;
						continue;
					}
					float t1 = (l[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hit.distance)
					hit = new RaycastHit { collider = c, distance = near };
			}
			return hit.collider != null;
		}
	}

	// orthographic, looking along +z
	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float orthographicSize = 5;
		public static Camera main
		{
			get
			{
				GameObject g = Engine._objects.FirstOrDefault(o => o.tag == "MainCamera" && o.live && o.GetComponent<Camera>());
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize * 2, w = h * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * w, c.y + (p.y / Screen.height - 0.5f) * h, c.z + p.z);
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}

	public class Texture : Object { }

	public class Font : Object
	{
		public float lineHeight = 16;
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public bool wordWrap;
		public TextAnchor alignment;
		public float lineHeight { get { return font != null ? font.lineHeight : 16; } }
	}

	// records what would be drawn this frame
	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static Matrix4x4 matrix;
		public static List<Texture> textures = new List<Texture>();
		public static List<string> labels = new List<string>();
		public static List<Rect> labelPositions = new List<Rect>();
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { textures.Add(image); }
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); labelPositions.Add(position); }
	}

	// The host's side of the engine: scenes built in code, prefabs, and the frame loop.
	public static class Engine
	{
		static Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		internal static List<GameObject> _objects = new List<GameObject>();
		internal static List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> _coroutines = new List<Coroutine>();
		internal static List<Object> _toDestroy = new List<Object>();
		static List<MonoBehaviour> _pendingAwake;
		static HashSet<Tuple<Collider, Collider>> _touching = new HashSet<Tuple<Collider, Collider>>();
		static Dictionary<Tuple<Type, string>, MethodInfo> _methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		internal static string _pendingLevel;
		internal static int _frame;
		public static string loadedLevel;
		public static int exceptions;

		public static void RegisterScene(string name, Action build) { _scenes[name] = build; }

		// keeps a GameObject and its children out of the loop until Instantiate copies it
		public static GameObject Prefab(GameObject go) { go._prefab = true; return go; }

		public static void Frame(float step)
		{
			LoadPending();
			_frame++;
			Time._step = step;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> running;
			do
			{
				running = Running();
				foreach (MonoBehaviour mb in running.Where(b => !b._started))
				{
					mb._started = true;
					Call(mb, "Start", null);
				}
			} while (running.Count != Running().Count);
			Each(running, "Update");
			foreach (Coroutine c in _coroutines.ToArray())
				if (!c._done && (!c._owner || !c._owner.gameObject.live))
					c._done = true;
				else if (!c._done && c.Ready)
					c.Step();
			_coroutines.RemoveAll(c => c._done);
			Each(running, "LateUpdate");
			Triggers();
			GUI.textures.Clear();
			GUI.labels.Clear();
			GUI.labelPositions.Clear();
			Each(running, "OnGUI");
			DestroyPending();
			Input.EndFrame();
			LoadPending();
		}

		static List<MonoBehaviour> Running() { return _behaviours.Where(b => b._awoken && b.enabled && b.gameObject.live).ToList(); }

		static void Each(List<MonoBehaviour> list, string method)
		{
			foreach (MonoBehaviour mb in list)
				if (mb && mb.enabled && mb.gameObject.live && mb._started)
					Call(mb, method, null);
		}

		static void LoadPending()
		{
			if (_pendingLevel == null)
				return;
			string name = _pendingLevel;
			_pendingLevel = null;
			foreach (GameObject g in _objects.Where(o => !o.transform.root.gameObject._keep).ToArray())
				_toDestroy.Add(g);
			DestroyPending();
			_coroutines.RemoveAll(c => !c._owner);
			loadedLevel = name;
			_pendingAwake = new List<MonoBehaviour>();
			_scenes[name]();
			List<MonoBehaviour> wake = _pendingAwake;
			_pendingAwake = null;
			foreach (MonoBehaviour mb in wake)
				if (mb && mb.gameObject.live)
					Awake(mb);
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (_pendingAwake != null) { _pendingAwake.Add(mb); return; }
			if (mb._awoken) return;
			mb._awoken = true;
			Call(mb, "Awake", null);
		}

		internal static void Wake(GameObject go)
		{
			if (go.isPrefab) return;
			foreach (MonoBehaviour mb in go._components.OfType<MonoBehaviour>().ToArray())
				if (!mb._awoken)
					Awake(mb);
		}

		static MethodInfo Find(Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create(type, name);
			MethodInfo m;
			if (!_methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				_methods[key] = m;
			}
			return m;
		}

		// calls a method by name, public or not, as Unity does; an IEnumerator runs as a coroutine
		internal static bool Call(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null)
				return false;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator)
					mb.StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e) { Report(e.InnerException, mb, name); }
			return true;
		}

		internal static void Report(Exception e, MonoBehaviour mb, string where)
		{
			exceptions++;
			Console.Error.WriteLine(e.GetType().Name + " in " + mb.GetType().Name + "." + where + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static IEnumerable<Collider> Colliders()
		{
			return _objects.Where(g => g.live).SelectMany(g => g._components.OfType<Collider>()).Where(c => c.enabled && c).ToList();
		}

		// OnTriggerEnter on both objects when two colliders begin to overlap
		static void Triggers()
		{
			List<Collider> all = Colliders().ToList();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Any two enabled colliders under different roots count, with no trigger flag
					// or rigidbody needed as in Unity. Only the start of an overlap is sent: there
					// is no OnTriggerStay or OnTriggerExit.
					if (a.transform.root != b.transform.root && a.Overlaps(b))
						now.Add(Tuple.Create(a, b));
				}
			foreach (Tuple<Collider, Collider> pair in now.Where(p => !_touching.Contains(p)).ToList())
			{
				pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2, SendMessageOptions.DontRequireReceiver);
				pair.Item2.gameObject.SendMessage("OnTriggerEnter", pair.Item1, SendMessageOptions.DontRequireReceiver);
			}
			_touching = new HashSet<Tuple<Collider, Collider>>(now.Where(p => p.Item1.gameObject.live && p.Item2.gameObject.live));
		}

		static void DestroyPending()
		{
			while (_toDestroy.Count > 0)
			{
				Object o = _toDestroy[0];
				_toDestroy.RemoveAt(0);
				if (!o)
					continue;
				GameObject go = o as GameObject;
				if (go == null)
				{
					Component c = (Component)o;
					Gone(c);
					c.gameObject._components.Remove(c);
					continue;
				}
				foreach (Transform child in go.transform)
					_toDestroy.Insert(0, child.gameObject);
				foreach (Component c in go._components.ToArray())
					Gone(c);
				go._destroyed = true;
				if (go.transform.parent != null)
					go.transform.parent._children.Remove(go.transform);
				_objects.Remove(go);
			}
		}

		static void Gone(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb._awoken)
					Call(mb, "OnDestroy", null);
				_behaviours.Remove(mb);
			}
			c._destroyed = true;
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object o in map.Keys.ToArray())
				if (o is GameObject && ((GameObject)map[o])._active)
					Wake((GameObject)map[o]);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, _active = source._active };
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source._components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform)
				Copy(child.gameObject, go.transform, map);
			return go;
		}

		// scripts keep their public fields; the engine's own components keep all of theirs
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			bool script = from is MonoBehaviour;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsPublic || !script)
						f.SetValue(to, Map(f.GetValue(from), map));
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (o != null && map.TryGetValue(o, out mapped))
				return mapped;
			Array a = value as Array;
			if (a == null)
				return value;
			Array copy = (Array)a.Clone();
			for (int i = 0; i < copy.Length; i++)
				copy.SetValue(Map(copy.GetValue(i), map), i);
			return copy;
		}
	}
}
