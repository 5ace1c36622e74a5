// Stand-in for the Unity engine (namespace UnityEngine): values, data holders and the static
// services the scripts call. Unity cannot run here; these keep Unity's names and plain behaviour.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0f);
		}

		public override string ToString()
		{
			return "(" + Mathf.Text(x) + ", " + Mathf.Text(y) + ", " + Mathf.Text(z) + ")";
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>
		/// Turns about z, then x, then y, as Unity does.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0f, 1f, 0f, y) * Axis(1f, 0f, 0f, x) * Axis(0f, 0f, 1f, z);
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		/// <summary>
		/// The x, y and z turns that Euler would take to give this rotation, each from 0 to 360.
		/// </summary>
		public Vector3 eulerAngles
		{
			get
			{
				return new Vector3(Degrees((float)System.Math.Asin(Mathf.Clamp(2f * (w * x - y * z), -1f, 1f))),
					Degrees(Mathf.Atan2(2f * (w * y + x * z), 1f - 2f * (x * x + y * y))),
					Degrees(Mathf.Atan2(2f * (w * z + x * y), 1f - 2f * (x * x + z * z))));
			}
		}

		static float Degrees(float radians)
		{
			return (radians * Mathf.Rad2Deg + 360f) % 360f;
		}

		static Quaternion Axis(float x, float y, float z, float degrees)
		{
			float half = degrees * Mathf.Deg2Rad / 2f, sin = (float)System.Math.Sin(half);
			return new Quaternion(x * sin, y * sin, z * sin, (float)System.Math.Cos(half));
		}

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			float w = (float)System.Math.Sqrt((from.x * from.x + from.y * from.y + from.z * from.z) * (to.x * to.x + to.y * to.y + to.z * to.z))
				+ from.x * to.x + from.y * to.y + from.z * to.z;
			Quaternion q = new Quaternion(from.y * to.z - from.z * to.y, from.z * to.x - from.x * to.z, from.x * to.y - from.y * to.x, w);
			if (w < 1e-6f)
				q = Mathf.Abs(from.x) > Mathf.Abs(from.z) ? new Quaternion(-from.y, from.x, 0f, 0f) : new Quaternion(0f, -from.z, from.y, 0f);
			float length = (float)System.Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public override string ToString()
		{
			return "(" + Mathf.Text(x) + ", " + Mathf.Text(y) + ", " + Mathf.Text(z) + ", " + Mathf.Text(w) + ")";
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public override string ToString()
		{
			return "RGBA(" + Mathf.Text(r) + ", " + Mathf.Text(g) + ", " + Mathf.Text(b) + ", " + Mathf.Text(a) + ")";
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(System.Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / System.Math.PI);

		public static float Abs(float f)
		{
			return System.Math.Abs(f);
		}

		public static float Atan2(float y, float x)
		{
			return (float)System.Math.Atan2(y, x);
		}

		public static float Clamp(float value, float min, float max)
		{
			return System.Math.Min(System.Math.Max(value, min), max);
		}

		/// <summary>
		/// The shortest turn from current to target, in degrees, within ±180.
		/// </summary>
		public static float DeltaAngle(float current, float target)
		{
			float delta = (target - current) % 360f;
			return delta > 180f ? delta - 360f : delta < -180f ? delta + 360f : delta;
		}

		internal static string Text(float f)
		{
			return f.ToString("0.###", CultureInfo.InvariantCulture);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Return = 13, Escape = 27 }
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum RigidbodyInterpolation { None, Interpolate }
	public enum AudioRolloffMode { Logarithmic, Linear }

	public class RangeAttribute : System.Attribute
	{
		/// <summary>
		/// The bounds are ignored in this stub, whereas Unity's RangeAttribute keeps them in its
		/// min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Texture2D : Object { }

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public bool isKinematic;
		public Vector3 centerOfMass;
		public RigidbodyInterpolation interpolation;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Holds what the car script sets; rpm and the ground hit are what physics would fill, and the
	/// host sets them.
	/// </summary>
	public class WheelCollider : Collider
	{
		public float steerAngle, motorTorque, brakeTorque, rpm;
		public WheelHit groundHit;

		public bool GetGroundHit(out WheelHit hit)
		{
			// Always reports contact with whatever the host set, unlike Unity, which returns false
			// when the wheel touches nothing.
			hit = groundHit;
			return true;
		}
	}

	public struct WheelHit
	{
		public float forwardSlip, sidewaysSlip;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true, isPlaying;
		public AudioRolloffMode rolloffMode;
		int plays;

		public void Play()
		{
			plays++;
			// isPlaying stays true until Stop, unlike Unity, where it turns false when a clip that
			// does not loop ends.
			isPlaying = true;
			Debug.Log("plays " + (clip == null ? "nothing" : clip.name));
		}

		/// <summary>
		/// Plays after the delay, unless Stop or another play comes first.
		/// </summary>
		public void PlayDelayed(float delay)
		{
			int play = ++plays;
			FrameLoop.Schedule(delay, this, () => { if (plays == play) Play(); });
		}

		public void Stop()
		{
			plays++;
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("plays " + (clip == null ? "nothing" : clip.name));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 and settable, unlike Unity, which reads the size from the display.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>
		/// Every frame lasts a fixed 1/60 second scaled by timeScale, so it is 0 at timeScale 0.
		/// Unity instead measures each frame.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
		public static float timeSinceLevelLoad { get { return (float)(FrameLoop.now - FrameLoop.levelStart); } }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only, unlike Unity, which saves the values between runs.
		/// </summary>
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	/// <summary>
	/// No art ships: each load makes an empty asset of the asked type, named after the path's last
	/// part. A load that names no type gets a sound, the only kind the scripts load that way.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(AudioClip));
		}

		public static Object Load(string path, System.Type type)
		{
			// Any path gives a new empty asset, unlike Unity, which returns null when nothing is
			// found at the path.
			Object asset = (Object)System.Activator.CreateInstance(type);
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			return asset;
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= FrameLoop.scenes.Count)
				Debug.Log("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else
				FrameLoop.pendingLevel = index;
		}

		public static void LoadLevel(string name)
		{
			int index = FrameLoop.scenes.FindIndex(s => s.Key == name);
			if (index < 0)
				Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				LoadLevel(index);
		}

		public static void Quit()
		{
			Debug.Log("quits");
			FrameLoop.quit = true;
		}

		public static void OpenURL(string url)
		{
			// Only logs the address, where Unity would open it.
			Debug.Log("opens " + url);
		}
	}

	/// <summary>
	/// The host sets the pointer, keys, touches and tilt before each frame. As in Unity, the first
	/// touch also drives the mouse.
	/// </summary>
	public static class Input
	{
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		public static bool mouseHeld;
		public static KeyCode keyDown;
		static Vector3 pointer;
		internal static bool wasHeld;

		public static Vector3 mousePosition
		{
			get { return touches.Length > 0 ? (Vector3)touches[0].position : pointer; }
			set { pointer = value; }
		}

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		static bool held
		{
			get { return touches.Length > 0 ? touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled : mouseHeld; }
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && held;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && held && !wasHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !held && wasHeld;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == keyDown;
		}

		internal static void EndFrame()
		{
			wasHeld = held;
			keyDown = KeyCode.None;
		}
	}
}
