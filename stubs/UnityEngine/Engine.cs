// A plain stand-in for the Unity engine: the frame loop that a host runs, input, camera, screen, GUI and sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		public static readonly List<string> labels = new List<string>();
		internal static readonly List<GameObject> toDestroy = new List<GameObject>();
		internal static readonly List<Call> invokes = new List<Call>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static GameObject mouseOver;

		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public float at, rate;
		}

		// An object kept out of the scene, as a prefab asset is: only its copies run.
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			scene.Remove(prefab);
			return prefab;
		}

		public static void Reset()
		{
			scene.Clear();
			labels.Clear();
			toDestroy.Clear();
			invokes.Clear();
			mouseOver = null;
			Time.time = 0f;
			Physics.Reset();
			Input.Reset();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Message(MonoBehaviour b, string name, params object[] args)
		{
			if (!b)
				return;
			if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
				methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length != args.Length)
				return;
			try
			{
				m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("{0}.{1}: {2}: {3}", b.GetType().Name, name, e.InnerException.GetType().Name, e.InnerException.Message);
			}
		}

		static void Broadcast(string message)
		{
			// Only started is checked here. Unity sends Update, FixedUpdate and OnGUI to enabled
			// behaviours alone, but disabled ones get them here too.
			foreach (MonoBehaviour b in Behaviours().FindAll(b => b.started))
				Message(b, message);
		}

		internal static void Send(GameObject g, string message, params object[] args)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				Message(b, message, args);
		}

		public static void Frame()
		{
			// Time moves by a fixed 0.02 and FixedUpdate runs once per frame. In Unity, deltaTime
			// varies and FixedUpdate may run zero or more times a frame.
			Time.time += Time.deltaTime;
			Input.NextFrame();
			for (List<MonoBehaviour> fresh; (fresh = Behaviours().FindAll(b => !b.started)).Count > 0; )
			{
				foreach (MonoBehaviour b in fresh)
				{
					b.started = true;
					Message(b, "Start");
				}
			}
			Broadcast("FixedUpdate");
			Physics.Step();
			Broadcast("Update");
			invokes.RemoveAll(c => !c.target);
			foreach (Call call in invokes.FindAll(c => c.at <= Time.time + 0.001f))
			{
				if (!invokes.Contains(call))
					continue;
				if (call.rate > 0f)
					call.at += call.rate;
				else
					invokes.Remove(call);
				Message(call.target, call.method);
			}
			RaycastHit hit;
			GameObject over = Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity, ~0) ? hit.collider.gameObject : null;
			if (over != mouseOver)
			{
				if (mouseOver)
					Send(mouseOver, "OnMouseExit");
				if (over)
					Send(over, "OnMouseEnter");
				mouseOver = over;
			}
			if (over)
				Send(over, "OnMouseOver");
			labels.Clear();
			Broadcast("OnGUI");
			foreach (GameObject g in toDestroy.ToList())
				Object.DestroyImmediate(g);
			toDestroy.Clear();
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	// Set by the host before each frame.
	public static class Input
	{
		public static readonly HashSet<string> buttons = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static bool mouseButton;
		public static Touch[] touches = new Touch[0];
		static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		/// <summary>
		/// Only button 0 is modelled; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }

		/// <summary>
		/// A name missing from axes gives 0 here, whereas Unity throws an ArgumentException for an
		/// axis not set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			return axes.TryGetValue(axisName, out float value) ? value : 0f;
		}

		internal static void NextFrame()
		{
			down = new HashSet<string>(buttons.Except(held));
			held = new HashSet<string>(buttons);
		}

		internal static void Reset()
		{
			buttons.Clear();
			axes.Clear();
			held.Clear();
			mousePosition = Vector3.zero;
			mouseButton = false;
			touches = new Touch[0];
		}
	}

	public static class Time
	{
		public const float deltaTime = 0.02f;
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool lockCursor;
	}

	// An orthographic view along the camera's forward axis, with a fixed number of pixels per world unit.
	public class Camera : Behaviour
	{
		public const float pixelsPerUnit = 10f;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g ? g.GetComponent<Camera>() : null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.TransformPoint(new Vector3((position.x - Screen.width / 2f) / pixelsPerUnit, (position.y - Screen.height / 2f) / pixelsPerUnit, position.z));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.rotation * Vector3.forward);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformPoint(position);
			return new Vector3(local.x * pixelsPerUnit / Screen.width + 0.5f, local.y * pixelsPerUnit / Screen.height + 0.5f, local.z);
		}
	}

	public class GUIStyle
	{
		public int fontSize;

		/// <summary>
		/// The name is ignored and a default style is returned, whereas Unity looks the name up in
		/// the current skin.
		/// </summary>
		public static implicit operator GUIStyle(string styleName)
		{
			return new GUIStyle();
		}
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	// Keeps the labels drawn in this frame's OnGUI for the host to read.
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		public static void Label(Rect position, string text)
		{
			Engine.labels.Add(text);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}
	}

	// Its object's position is its place in viewport coordinates.
	public class GUIText : Behaviour
	{
		public string text;
		public Color color = new Color(1f, 1f, 1f);
		public int fontSize;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Color color;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	// Playing a sound writes a line to the console.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip)
				Console.WriteLine("sound: " + clip.name);
		}

		/// <summary>
		/// The position is ignored here, whereas Unity plays the clip at that point.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			new AudioSource().PlayOneShot(clip);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
