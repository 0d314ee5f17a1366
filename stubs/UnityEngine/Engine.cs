// Stand-in for Unity's engine, not Unity: the host that holds the one scene and runs its frames.
// Its public members are for the program that plays Unity's part, and for the tests.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool begun;
		static bool tapPending;
		static float time;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();

		class Routine {
			public IEnumerator steps;
			public float resumeAt;
		}

		// An object outside the scene: never awakened, updated, found or touched.
		public static GameObject Prefab(string name) {
			return new GameObject(name, false);
		}

		// Starts the scene: Awake on every script of an active object, in the order they were made.
		public static void Begin() {
			begun = true;
			foreach (MonoBehaviour script in activeParts<MonoBehaviour>()) wake(script);
		}

		// A tap on the screen, seen during the next frame.
		public static void Tap() {
			tapPending = true;
		}

		// One frame: Start where due, triggers, Update, coroutines.
		public static void Frame() {
			Input.tapped = tapPending;
			tapPending = false;
			foreach (MonoBehaviour script in activeParts<MonoBehaviour>()) {
				if (!script.started) {
					script.started = true;
					send(script, "Start");
				}
			}
			triggers();
			foreach (MonoBehaviour script in activeParts<MonoBehaviour>()) {
				if (script.started && !script.destroyed && script.gameObject.activeInHierarchy) send(script, "Update");
			}
			foreach (Routine routine in routines.ToArray()) {
				if (time >= routine.resumeAt) step(routine);
			}
			time += Time.deltaTime;
			Input.tapped = false;
		}

		// Empties the scene, as a new start of the program would.
		public static void Clear() {
			foreach (GameObject obj in objects.ToArray()) remove(obj);
			begun = false;
			tapPending = false;
			time = 0;
			touching.Clear();
			routines.Clear();
		}

		internal static void wake(MonoBehaviour script) {
			if (script.awoken) return;
			script.awoken = true;
			send(script, "Awake");
		}

		internal static void remove(GameObject obj) {
			obj.destroyed = true;
			foreach (Component part in obj.components) part.destroyed = true;
			objects.Remove(obj);
			foreach (Transform child in obj.transform.children.ToArray()) remove(child.gameObject);
		}

		internal static void startRoutine(IEnumerator steps) {
			Routine routine = new Routine();
			routine.steps = steps;
			routines.Add(routine);
			step(routine);
		}

		static void step(Routine routine) {
			if (!routine.steps.MoveNext()) {
				routines.Remove(routine);
			} else if (routine.steps.Current is WaitForSeconds wait) {
				routine.resumeAt = time + wait.seconds;
			}
		}

		// The components of type T on active scene objects, in the order the objects were made.
		internal static List<T> activeParts<T>() {
			List<T> parts = new List<T>();
			foreach (GameObject obj in objects) {
				if (!obj.activeInHierarchy) continue;
				foreach (Component part in obj.components) {
					if (part is T found) parts.Add(found);
				}
			}
			return parts;
		}

		// Each active collider is a box centred on its object, its size the object's localScale
		// (rotation is ignored). Both sides of a pair that begins to overlap get OnTriggerEnter.
		static void triggers() {
			List<Collider> colliders = activeParts<Collider>();
			Vector3[] centres = new Vector3[colliders.Count];
			Vector3[] sizes = new Vector3[colliders.Count];
			for (int i = 0; i < colliders.Count; i++) {
				centres[i] = colliders[i].transform.position;
				sizes[i] = colliders[i].transform.localScale;
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					if (!overlap(centres[i], sizes[i], centres[j], sizes[j])) continue;
					(Collider, Collider) pair = (colliders[i], colliders[j]);
					now.Add(pair);
					if (!touching.Contains(pair)) entered.Add(pair);
				}
			}
			touching = now;
			foreach ((Collider first, Collider second) in entered) {
				tell(first, second);
				tell(second, first);
			}
		}

		static bool overlap(Vector3 a, Vector3 sizeA, Vector3 b, Vector3 sizeB) {
			return System.Math.Abs(a.x - b.x) * 2 < sizeA.x + sizeB.x
				&& System.Math.Abs(a.y - b.y) * 2 < sizeA.y + sizeB.y
				&& System.Math.Abs(a.z - b.z) * 2 < sizeA.z + sizeB.z;
		}

		static void tell(Collider self, Collider other) {
			foreach (Component part in self.gameObject.components.ToArray()) {
				if (part is MonoBehaviour script) send(script, "OnTriggerEnter", other);
			}
		}

		// Calls a message on a script that declares it, private ones included.
		static void send(MonoBehaviour script, string message, params object[] args) {
			(System.Type, string) key = (script.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method)) {
				method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				messages[key] = method;
			}
			if (method != null) method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
