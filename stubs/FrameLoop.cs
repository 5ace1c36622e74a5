// Stand-in for the Unity engine's player loop: the host's side, not a Unity type. It holds the
// scene's objects and runs the frames: Awake, Start, Update, then coroutines, invokes and delayed
// calls, all in scaled time at 60 frames a second, and loads a scene asked for at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class FrameLoop
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>The scenes in build order: each name with the host's builder.</summary>
		public static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		public static bool quit;
		internal static double now, levelStart;
		internal static int pendingLevel = -1;

		class Timer { public double due; public Object owner; public Action act; }
		class Routine { public double due; public MonoBehaviour owner; public IEnumerator steps; }
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Routine> routines = new List<Routine>();

		/// <summary>
		/// Empties the world, the scenes, the stored preferences and the input, and restarts time.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			scenes.Clear();
			timers.Clear();
			routines.Clear();
			PlayerPrefs.values.Clear();
			Input.touches = new Touch[0];
			Input.mouseHeld = Input.wasHeld = false;
			Input.keyDown = KeyCode.None;
			Input.acceleration = new Vector3();
			Time.timeScale = 1f;
			now = levelStart = 0;
			pendingLevel = -1;
			quit = false;
		}

		public static void Load(int index)
		{
			foreach (GameObject o in objects)
				o.destroyed = true;
			objects.Clear();
			timers.Clear();
			routines.Clear();
			levelStart = now;
			Application.loadedLevel = index;
			scenes[index].Value();
			Debug.Log("scene " + index + " " + scenes[index].Key + " loaded");
		}

		public static void Step()
		{
			now += Time.deltaTime;
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				if (o.activeInHierarchy)
					foreach (Component part in o.components)
						if (part is MonoBehaviour)
							scripts.Add((MonoBehaviour)part);
			foreach (MonoBehaviour script in scripts)
				if (!script.awoken && Live(script))
				{
					script.awoken = true;
					Call(script, "Awake", null);
				}
			foreach (MonoBehaviour script in scripts)
				if (!script.started && script.enabled && Live(script))
				{
					script.started = true;
					Call(script, "Start", null);
				}
			foreach (MonoBehaviour script in scripts)
				if (script.started && script.enabled && Live(script))
					Call(script, "Update", null);
			foreach (Routine routine in routines.ToArray())
			{
				if (!Live(routine.owner))
					routines.Remove(routine);
				else if (routine.due <= now + 1e-6)
				{
					routines.Remove(routine);
					StartRoutine(routine.owner, routine.steps);
				}
			}
			timers.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Timer timer in timers.ToArray())
			{
				if (timer.due > now + 1e-6)
					break;
				timers.Remove(timer);
				if (timer.owner == null || !timer.owner.destroyed)
					timer.act();
			}
			Input.EndFrame();
			if (pendingLevel >= 0)
			{
				int index = pendingLevel;
				pendingLevel = -1;
				Load(index);
			}
		}

		static bool Live(MonoBehaviour script)
		{
			return !script.destroyed && script.gameObject.activeInHierarchy;
		}

		internal static void Schedule(float delay, Object owner, Action act)
		{
			timers.Add(new Timer { due = now + delay, owner = owner, act = act });
		}

		/// <summary>
		/// Runs the routine up to its next yield, then waits the seconds it gives, or a frame.
		/// </summary>
		internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
		{
			if (!steps.MoveNext())
				return;
			WaitForSeconds wait = steps.Current as WaitForSeconds;
			routines.Add(new Routine { due = now + (wait == null ? 0 : wait.seconds), owner = owner, steps = steps });
		}

		internal static void DestroyNow(Object obj)
		{
			obj.destroyed = true;
			if (obj is Component)
				((Component)obj).gameObject.components.Remove((Component)obj);
			else
				objects.RemoveAll(o => Under(o, (GameObject)obj) && (o.destroyed = true));
		}

		static bool Under(GameObject o, GameObject root)
		{
			return o == root || (o.transform.parent != null && Under(o.transform.parent.gameObject, root));
		}

		internal static MethodInfo Method(object target, string name)
		{
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		/// <summary>
		/// Calls a script's method by name, as Unity calls its messages. An exception is printed, and
		/// the frame goes on.
		/// </summary>
		internal static object Call(MonoBehaviour target, string name, object value)
		{
			MethodInfo method = Method(target, name);
			if (method == null)
				return null;
			ParameterInfo[] parameters = method.GetParameters();
			try
			{
				return method.Invoke(target, parameters.Length == 0 ? null : new object[] { value == null || parameters[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, parameters[0].ParameterType) });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
				return null;
			}
		}
	}
}
