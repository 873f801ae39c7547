// A plain stand-in for the Unity engine, which cannot be had here: only the members that the scripts
// in src/Assets, the example (the Unity player's part) and the tests call. The host (example/) fills
// the scene, sends the callbacks each frame and sets the input below; nothing is drawn, so colours,
// widths and labels are taken and left unused.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		/// <summary>
		/// Unlike Unity, where normalized gives the zero vector for a near-zero length, a zero
		/// vector here gives NaN components.
		/// </summary>
		public float magnitude => Mathf.Sqrt(Dot(this, this));
		public Vector3 normalized => this / magnitude;

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red => new Color(1, 0, 0, 1);
		public static Color black => new Color(0, 0, 0, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public class GameObject
	{
		// the objects of the loaded scene; the host clears it to load the scene again
		public static readonly List<GameObject> scene = new List<GameObject>();

		readonly List<Component> components = new List<Component>();
		public string tag;
		public readonly Transform transform;

		public GameObject()
		{
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public static GameObject FindGameObjectWithTag(string tag) => scene.Find(o => o.tag == tag);

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

		// calls the method of that name, public or not, on each component that has one
		public void SendMessage(string methodName)
		{
			// A message that no component takes is skipped silently here, while Unity's
			// SendMessage logs an error for a message without a receiver.
			foreach (var component in components.ToArray())
				component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
		}
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) => Console.WriteLine(message);
	}

	public class SphereCollider : Component
	{
		public float radius = 0.5f;
	}

	public class Shader
	{
		public string name;

		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material
	{
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }
	}

	public class LineRenderer : Component
	{
		public Material material;
		Vector3[] positions = new Vector3[0];

		public int positionCount => positions.Length;
		public void SetVertexCount(int count) => Array.Resize(ref positions, count);
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public Vector3 GetPosition(int index) => positions[index];
		public void SetColors(Color start, Color end) { }
		public void SetWidth(float start, float end) { }
	}

	// an orthographic camera on a screen of pixelWidth x pixelHeight pixels, origin bottom left
	public class Camera : Component
	{
		public float orthographicSize = 5;
		public int pixelWidth = 640, pixelHeight = 480;

		/// <summary>
		/// With no object tagged MainCamera this throws, while Unity's Camera.main gives null.
		/// </summary>
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unitsPerPixel = 2 * orthographicSize / pixelHeight;
			return transform.position + new Vector3((position.x - pixelWidth / 2f) * unitsPerPixel, (position.y - pixelHeight / 2f) * unitsPerPixel, position.z);
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static string buttonDown; // set by the host for the one frame in which that button is pressed

		public static bool GetButtonDown(string buttonName) => buttonName == buttonDown;
	}

	public static class GUI
	{
		public static Color color;
		// set by the host: the number of the next field drawn (0 before each OnGUI), and what the user typed into which
		public static int field, typedField = -1;
		public static string typedText;

		public static void Label(Rect position, string text) { }

		public static string TextField(Rect position, string text, int maxLength)
		{
			if (field++ != typedField)
				return text;
			typedField = -1;
			return typedText.Length > maxLength ? typedText.Substring(0, maxLength) : typedText;
		}
	}
}
