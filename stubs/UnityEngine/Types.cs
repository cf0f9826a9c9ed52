// Stand-in for the Unity engine (a whole engine is not rebuilt): math, time, application, saved
// settings, audio, quality, physics and UI types, with no rendering, sound output or physics.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		// Unity's order: rotated about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) { return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z); }

		static Quaternion Axis(float ax, float ay, float az, float degrees) {
			float s = MathF.Sin(degrees * MathF.PI / 360);
			return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(degrees * MathF.PI / 360));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}

		public Vector3 eulerAngles {
			get {
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
					Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
					Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Degrees(float radians) { return (radians * 180 / MathF.PI + 360) % 360; }
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
		/// <summary>
		/// Math.Clamp throws when min is greater than max, whereas Unity's Mathf.Clamp returns a
		/// value without throwing.
		/// </summary>
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
	}

	public class AddComponentMenuAttribute : Attribute {
		public AddComponentMenuAttribute(string menuName) { }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime;
	}

	// Waits in scaled time: at a time scale of 0 it never ends.
	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application {
		public static int targetFrameRate = -1;
		public static int loadedLevel { get { return PlayerLoop.loadedLevel; } }

		// The level loads at the end of the frame.
		public static void LoadLevel(string name) {
			int index = Array.FindIndex(PlayerLoop.scenes, s => s.name == name);
			if (index < 0)
				Debug.LogError("Level '" + name + "' is not in the build settings");
			else
				LoadLevel(index);
		}

		public static void LoadLevel(int index) {
			if (index >= 0 && index < PlayerLoop.scenes.Length)
				PlayerLoop.nextLevel = index;
			else
				Debug.LogError("Level " + index + " is not in the build settings");
		}

		// The platform's browser is not here.
		public static void OpenURL(string url) { Debug.Log("Open URL " + url); }

		public static void Quit() {
			Debug.Log("Application quit");
			PlayerLoop.running = false;
		}
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.GetValueOrDefault(key) is int value ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.GetValueOrDefault(key) as string ?? ""; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class QualitySettings {
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class LayerMask {
		// Unity's built-in layers and the game's user layer 8.
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Vehicle" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) { Debug.Log(name + " plays " + clip.name); }
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Animator : Behaviour { }
	public class Collider : Component { }

	public class WheelCollider : Collider {
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1 };
	}

	public struct WheelFrictionCurve {
		public float stiffness;
	}

	public enum ForceMode { Acceleration }

	// No physics: the torque is only kept.
	public class Rigidbody : Component {
		public bool freezeRotation;
		public Vector3 torque;
		/// <summary>
		/// The mode is ignored and the torque is summed as given, whereas Unity applies a relative
		/// torque in the body's local axes.
		/// </summary>
		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { this.torque = this.torque + torque; }
	}
}

namespace UnityEngine.UI {

	public class Text : MonoBehaviour {
		public string text = "";
	}

	public class Image : MonoBehaviour {
		public Sprite sprite;
	}

	public class Slider : MonoBehaviour { }
}
