// Stand-in for the Unity player loop: the scenes in build order, the loaded scene's objects, and
// frames of 0.02 s that call Start, Update, LateUpdate and resume coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class PlayerLoop {
		// Each scene's name and the code that builds it, as its scene file would.
		public static (string name, Action build)[] scenes;
		public static bool running = true;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static int loadedLevel = -1, nextLevel = -1;
		internal static float time;
		static List<(MonoBehaviour owner, IEnumerator routine, float until)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

		public static void Load(int level) {
			foreach (GameObject g in objects)
				g.unloaded = true;
			objects.Clear();
			coroutines.Clear();
			loadedLevel = level;
			scenes[level].build();
		}

		public static void Frame() {
			Time.deltaTime = 0.02f * Time.timeScale;
			time += Time.deltaTime;
			MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in behaviours)
				Call(b, "Update");
			foreach (MonoBehaviour b in behaviours)
				Call(b, "LateUpdate");
			foreach (var c in coroutines.ToArray().Where(c => time >= c.until)) {
				coroutines.Remove(c);
				Resume(c.owner, c.routine);
			}
			if (nextLevel >= 0) {
				Load(nextLevel);
				nextLevel = -1;
			}
		}

		// Runs a coroutine to its next yield; it waits in scaled time, and ends with its scene.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (owner && routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				coroutines.Add((owner, routine, time + (wait == null ? 0 : wait.seconds)));
			}
		}

		// Calls a message on a component, if it has one; as in Unity, an exception is logged.
		internal static object Call(Component target, string methodName, params object[] args) {
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				return method == null ? null : method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return null;
			}
		}
	}
}
