// Stand-in for the Unity engine (namespace UnityEngine): the object model the scripts use. Unity
// cannot run here; this keeps only the members the scripts call, with plain behaviour.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy(Object obj, float t)
		{
			FrameLoop.Schedule(t, null, () => FrameLoop.DestroyNow(obj));
		}

		/// <summary>
		/// Copies a GameObject and its components, not its children; the copy is active.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			foreach (Component part in source.components)
			{
				if (part is Transform)
					continue;
				Component clone = (Component)part.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour)
					((MonoBehaviour)clone).awoken = ((MonoBehaviour)clone).started = false;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			FrameLoop.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>
		/// Finds an active object by name, or by a path of names such as "parent/child".
		/// </summary>
		public static GameObject Find(string name)
		{
			return FrameLoop.objects.Find(o => o.activeInHierarchy && ("/" + o.Path()).EndsWith("/" + name));
		}

		public static GameObject FindWithTag(string tag)
		{
			return FrameLoop.objects.Find(o => o.activeInHierarchy && o.tag == tag);
		}

		internal string Path()
		{
			return transform.parent == null ? name : transform.parent.gameObject.Path() + "/" + name;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T part = new T();
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(System.Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public Component GetComponent(string type)
		{
			return components.Find(c => c.GetType().Name == type);
		}

		public Component[] GetComponents(System.Type type)
		{
			return components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
		}

		/// <summary>
		/// Calls the method on every script of this object that has one, public or not.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component part in components.ToArray())
			{
				if (part is MonoBehaviour && FrameLoop.Method(part, methodName) != null)
				{
					FrameLoop.Call((MonoBehaviour)part, methodName, value);
					received = true;
				}
			}
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(System.Type type)
		{
			return gameObject.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time)
		{
			FrameLoop.Schedule(time, this, () => FrameLoop.Call(this, methodName, null));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			FrameLoop.StartRoutine(this, routine);
		}

		public void StartCoroutine(string methodName, object value)
		{
			StartCoroutine((IEnumerator)FrameLoop.Call(this, methodName, value));
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>
	/// No hierarchy math: a child's position and rotation are its own, as the scripts only read and
	/// set them; the parent serves Find's paths and active state.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Transform parent;

		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		/// <summary>
		/// Turns the forward axis (+z) towards the target, with no roll.
		/// </summary>
		public void LookAt(Transform target)
		{
			float x = target.position.x - position.x, y = target.position.y - position.y, z = target.position.z - position.z;
			rotation = Quaternion.Euler(-Mathf.Atan2(y, (float)System.Math.Sqrt(x * x + z * z)) * Mathf.Rad2Deg, Mathf.Atan2(x, z) * Mathf.Rad2Deg, 0f);
		}
	}

	/// <summary>
	/// World and screen are the same space: each point maps to itself, and rays go along +z.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject found = FrameLoop.objects.Find(o => o.activeInHierarchy && o.tag == "MainCamera" && o.camera != null && o.camera.enabled);
				return found == null ? null : found.camera;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(position, new Vector3(0f, 0f, 1f));
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the nearest (smallest z) enabled box collider of an active object whose box holds the
		/// ray's x and y.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject o in FrameLoop.objects)
			{
				BoxCollider box = o.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !o.activeInHierarchy)
					continue;
				Vector3 centre = new Vector3(o.transform.position.x + box.center.x, o.transform.position.y + box.center.y, o.transform.position.z + box.center.z);
				if (Mathf.Abs(ray.origin.x - centre.x) <= box.size.x / 2f && Mathf.Abs(ray.origin.y - centre.y) <= box.size.y / 2f && centre.z < nearest)
				{
					nearest = centre.z;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
