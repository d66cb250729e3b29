// A plain stand-in for the Unity engine, which is not on these machines: only what the scripts call,
// with Player playing one frame as the engine does. The renderer is not rebuilt: GUI.DrawTexture keeps
// what it last drew, for the host to read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Reflection;

namespace UnityEngine.UI { }
namespace UnityEngine.SceneManagement { }

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Only null counts as false here; in Unity, a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool(Object o) => o is not null;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string name, tag;
		public Transform transform;

		/// <summary>
		/// Here the second argument is a tag; Unity's constructor takes component types after the
		/// name instead.
		/// </summary>
		public GameObject(string name, string tag = "Untagged")
		{
			this.name = name;
			this.tag = tag;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public static GameObject Find(string name) => scene.FirstOrDefault(o => o.name == name);
		/// <summary>
		/// An unknown tag gives null here, whereas Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => scene.FirstOrDefault(o => o.tag == tag);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.Identity;

		public Vector3 forward
		{
			get
			{
				var f = System.Numerics.Vector3.Transform(System.Numerics.Vector3.UnitZ, rotation);
				return new Vector3(f.X, f.Y, f.Z);
			}
		}

		// Turns about the object's own axes, by Euler angles in degrees.
		public void Rotate(Vector3 eulers)
		{
			rotation *= Quaternion.CreateFromYawPitchRoll(eulers.y * Mathf.Deg2Rad, eulers.x * Mathf.Deg2Rad, eulers.z * Mathf.Deg2Rad);
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			float flat = MathF.Sqrt(d.x * d.x + d.z * d.z);
			rotation = Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.x, d.z), -MathF.Atan2(d.y, flat), 0);
		}
	}

	public class Texture2D : Object { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

		// The unsigned angle between the two, in degrees from 0 to 180.
		public static float Angle(Vector2 from, Vector2 to)
		{
			float lengths = Distance(from, zero) * Distance(to, zero);
			return lengths == 0 ? 0 : MathF.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1)) / Mathf.Deg2Rad;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center => new Vector2(x + width / 2, y + height / 2);
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;
		public static float Abs(float f) => Math.Abs(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		/// <summary>
		/// This uses a fixed 1e-6 tolerance; Unity's tolerance scales with the size of the values.
		/// </summary>
		public static bool Approximately(float a, float b) => Math.Abs(a - b) < 1e-6f;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		/// <summary>
		/// This is fixed at 1080; in Unity it is the actual screen height.
		/// </summary>
		public static int height = 1080;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		/// <summary>
		/// Values are kept in memory only and cleared by NewScene; Unity writes them to disk.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	// GUI's transform: a turn about a point on the screen, in GUI space (y down).
	public struct Matrix4x4
	{
		public Matrix3x2 m;
		public float angle => MathF.Atan2(m.M12, m.M11) / Mathf.Deg2Rad;
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = new Matrix4x4 { m = Matrix3x2.Identity };
		public static Color color = Color.white;
		public static Rect drawnRect;
		public static Matrix4x4 drawnMatrix;
		public static Color drawnColor;

		/// <summary>
		/// Nothing is drawn; the call only records its arguments and the current matrix and colour.
		/// </summary>
		public static void DrawTexture(Rect position, Texture2D image)
		{
			drawnRect = position;
			drawnMatrix = matrix;
			drawnColor = color;
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			GUI.matrix.m = Matrix3x2.CreateRotation(angle * Mathf.Deg2Rad, new System.Numerics.Vector2(pivot.x, pivot.y)) * GUI.matrix.m;
		}
	}

	// The player's part: what the engine does each frame, and a fresh start for the tests.
	public static class Player
	{
		public static void NewScene()
		{
			GameObject.scene.Clear();
			PlayerPrefs.ints.Clear();
			Input.touches = new Touch[0];
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			var scripts = GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var s in scripts.Where(s => s.enabled && !s.started).ToList())
			{
				s.started = true;
				Call(s, "Start");
			}
			// OnGUI runs once per frame here; Unity calls it once for each GUI event, so it can
			// run several times per frame.
			foreach (string name in new[] { "Update", "LateUpdate", "OnGUI" })
				foreach (var s in scripts.Where(s => s.enabled))
					Call(s, name);
			// A held finger stays, still, into the next frame; a lifted one is gone.
			Input.touches = Input.touches.Where(t => t.phase < TouchPhase.Ended).Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToArray();
		}

		static void Call(MonoBehaviour script, string name)
		{
			script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(script, null);
		}
	}
}
