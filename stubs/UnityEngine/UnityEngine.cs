// A plain stand-in for the Unity engine's API, only what the game and its start call: it prints
// instead of drawing, and a ground plane and a 2-unit reach stand in for the physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		public static T Instantiate<T>(T original) where T : Component =>
			(T)new GameObject { tag = original.gameObject.tag }.AddComponent(original.GetType());
	}

	public class GameObject : Object {
		public static List<GameObject> scene = new();
		public string tag = "Untagged";
		public Transform transform = new();
		private List<Component> components = new();

		public GameObject() { scene.Add(this); }

		public bool CompareTag(string t) => tag == t;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SendMessage(string method, object value = null) {
			foreach (var c in components) {
				// A method no component has is skipped silently; Unity by default logs an error
				// when nothing receives the message.
				var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
	}

	public class MonoBehaviour : Component { }

	public class Transform { public Vector3 position; }

	public class CharacterController : Component {
		public bool isGrounded => transform.position.y <= 0f;

		public void Move(Vector3 motion) {
			var p = transform.position + motion;
			p.y = Math.Max(p.y, 0f);
			transform.position = p;
			foreach (var o in GameObject.scene) {
				var d = o.transform.position + p * -1f;
				if (o != gameObject && d.x * d.x + d.y * d.y + d.z * d.z < 4f) {
					SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = o });
				}
			}
		}
	}

	public class ControllerColliderHit { public GameObject gameObject; }

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new(0, 0, 0);
		public static Vector3 forward => new(0, 0, 1);
		public static Vector3 back => new(0, 0, -1);
		public static Vector3 left => new(-1, 0, 0);
		public static Vector3 right => new(1, 0, 0);
		public static Vector3 down => new(0, -1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
	}

	public struct Color {
		public float r, g, b, a;
		public static Color red => new() { r = 1, a = 1 };
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class Mathf {
		public static bool Approximately(float a, float b) => Math.Abs(a - b) < 1e-6f;
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Time { public static float time, deltaTime, timeScale = 1f; }

	public enum KeyCode { W, A, S, D, UpArrow, LeftArrow, DownArrow, RightArrow }

	public static class Input {
		public static HashSet<KeyCode> held = new();
		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	public static class Random {
		private static System.Random source = new();
		public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
	}

	public static class Application {
		public static string loadedLevel;
		/// <summary>
		/// Only records and prints the name; Unity replaces the scene, while here every object
		/// keeps running.
		/// </summary>
		public static void LoadLevel(string name) => Console.WriteLine("Loading level " + (loadedLevel = name));
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) => Console.WriteLine($"Wire cube {center} sized {size} in {color}");
	}

	public class SerializeField : Attribute { }

	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.UI {
	public class Text { public string text; }
}

namespace UnityEngine.Assertions {
	public class AssertionException : Exception { }

	public static class Assert {
		public static void IsFalse(bool condition) { if (condition) throw new AssertionException(); }
	}
}
