using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: loads the scenes, runs the frames and feeds input from commands read one a line
/// (see the README). On a touch platform the pointer is a finger.
/// </summary>
public static class Program
{
	static bool pointerDown;
	static TouchPhase phase;
	static Vector3 pointer;

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[0]) : RuntimePlatform.WindowsEditor);
		string line;
		while (!FrameLoop.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	/// <summary>
	/// Registers the scenes, loads scene 0 and runs its first frame.
	/// </summary>
	public static void Start(RuntimePlatform platform)
	{
		FrameLoop.Reset();
		Application.platform = platform;
		pointerDown = false;
		Scenes.Register();
		FrameLoop.Load(0);
		Frames(1);
	}

	static bool Touching
	{
		get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
	}

	/// <summary>
	/// Runs frames with the pointer as it stands: a new press or move is seen on the first of them.
	/// </summary>
	static void Frames(int count)
	{
		for (int n = 0; n < count && !FrameLoop.quit; n++)
		{
			Input.mousePosition = pointer;
			Input.mouseHeld = pointerDown && !Touching;
			Input.touches = Touching && (pointerDown || phase == TouchPhase.Ended) ? new Touch[] { new Touch { position = pointer, phase = phase } } : new Touch[0];
			FrameLoop.Step();
			phase = pointerDown ? TouchPhase.Stationary : TouchPhase.Canceled;
		}
	}

	/// <summary>
	/// Finds an object of the loaded scene by name, shown or hidden.
	/// </summary>
	public static GameObject Named(string name)
	{
		GameObject found = FrameLoop.objects.Find(o => o.name == name);
		if (found == null)
			throw new ArgumentException("no object named " + name);
		return found;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	public static void Run(string line)
	{
		string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		try
		{
			Command(words);
		}
		catch (Exception e)
		{
			Console.WriteLine("cannot read '" + line + "': " + e.Message);
		}
	}

	static void Command(string[] words)
	{
		switch (words[0])
		{
		case "press":
			pointer = Named(words[1]).transform.position;
			pointerDown = true;
			phase = TouchPhase.Began;
			Frames(1);
			break;
		case "release":
			pointerDown = false;
			phase = TouchPhase.Ended;
			Frames(1);
			break;
		case "click":
			Command(new string[] { "press", words[1] });
			Command(new string[] { "release" });
			break;
		case "drag":
			pointer = new Vector3(pointer.x + Number(words[1]), pointer.y + Number(words[2]), pointer.z);
			phase = TouchPhase.Moved;
			Frames(1);
			break;
		case "key":
			Input.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
			Frames(1);
			break;
		case "wait":
			Frames((int)Math.Round(Number(words[1]) * 60f));
			break;
		case "enter":
		case "leave":
			Tractor().SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Touched(words[1], words[0] == "enter"));
			break;
		case "collide":
		case "separate":
			Tractor().SendMessage(words[0] == "collide" ? "OnCollisionEnter" : "OnCollisionExit", Collision(words[1], words[0] == "collide"));
			break;
		case "slip":
			WheelCollider wheel = Named(words[1]).GetComponent<WheelCollider>();
			wheel.groundHit = new WheelHit { sidewaysSlip = Number(words[2]), forwardSlip = Number(words[3]) };
			break;
		case "tilt":
			Input.acceleration = new Vector3(Number(words[1]), 0f, 0f);
			break;
		case "send":
			Named(words[1]).SendMessage(words[2], words.Length > 3 ? (object)bool.Parse(words[3]) : null);
			break;
		case "pref":
			if (words.Length > 2)
				PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
			else
				Console.WriteLine(words[1] + " = " + PlayerPrefs.GetInt(words[1]));
			break;
		case "show":
			Show(Named(words[1]));
			break;
		default:
			throw new ArgumentException("unknown command");
		}
	}

	static GameObject Tractor()
	{
		return Named("Tractor");
	}

	/// <summary>
	/// The collider the tractor meets or leaves; physics meets only active objects.
	/// </summary>
	static Collider Touched(string name, bool meets)
	{
		GameObject other = Named(name);
		if ((meets && !other.activeInHierarchy) || other.GetComponent<Collider>() == null)
			throw new ArgumentException(name + " is not there to meet");
		return other.GetComponent<Collider>();
	}

	/// <summary>
	/// A contact at the other object's position, its normal pointing from there to the tractor.
	/// </summary>
	static Collision Collision(string name, bool meets)
	{
		Collider other = Touched(name, meets);
		Vector3 from = other.transform.position, to = Tractor().transform.position;
		float x = to.x - from.x, y = to.y - from.y, z = to.z - from.z, length = (float)Math.Sqrt(x * x + y * y + z * z);
		Vector3 normal = length > 0f ? new Vector3(x / length, y / length, z / length) : Vector3.up;
		return new Collision { collider = other, contacts = new ContactPoint[] { new ContactPoint { point = from, normal = normal } } };
	}

	/// <summary>
	/// Prints the object and each component's public fields, statics too, references by name.
	/// </summary>
	static void Show(GameObject o)
	{
		Console.WriteLine(o.name + (o.activeInHierarchy ? " active" : " inactive") + " position " + o.transform.position + " rotation " + o.transform.rotation + " scale " + o.transform.localScale);
		foreach (Component part in o.GetComponents(typeof(Component)))
		{
			if (part is Transform)
				continue;
			string text = "  " + part.GetType().Name + ":";
			foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
				text += " " + field.Name + "=" + Value(field.GetValue(part));
			Console.WriteLine(text);
		}
	}

	static string Value(object value)
	{
		if (value == null)
			return "null";
		if (value is UnityEngine.Object)
			return ((UnityEngine.Object)value).name;
		if (value is float)
			return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		if (value is IEnumerable && !(value is string))
		{
			string items = "";
			foreach (object item in (IEnumerable)value)
				items += (items == "" ? "" : ", ") + Value(item);
			return "[" + items + "]";
		}
		if (value.GetType().IsValueType && value.ToString() == value.GetType().ToString())
		{
			string fields = "";
			foreach (FieldInfo field in value.GetType().GetFields())
				fields += (fields == "" ? "" : " ") + field.Name + "=" + Value(field.GetValue(value));
			return "{" + fields + "}";
		}
		return value.ToString();
	}
}
