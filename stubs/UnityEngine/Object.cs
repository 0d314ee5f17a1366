// Stand-in for Unity's engine, not Unity: the base of every object, with copying, destroying and
// finding as the game's scripts use them.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) {
			if (a is null) return b is null || b.destroyed;
			if (b is null) return a.destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original) {
			Transform tr = ((GameObject)original).transform;
			return Instantiate(original, tr.position, tr.rotation);
		}

		// Copies the object with its children into the scene, then wakes the copy's scripts.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			GameObject copy = copyObject((GameObject)original, null, scripts);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (Engine.begun) {
				foreach (MonoBehaviour script in scripts) Engine.wake(script);
			}
			return copy;
		}

		static GameObject copyObject(GameObject original, Transform parent, List<MonoBehaviour> scripts) {
			GameObject copy = new GameObject(original.name);
			copy.SetActive(original.activeSelf);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.attach(parent);
			foreach (Component part in original.components) {
				Component copied = part.copy();
				copied.gameObject = copy;
				copy.components.Add(copied);
				if (copied is MonoBehaviour script) scripts.Add(script);
			}
			foreach (Transform child in original.transform.children) {
				copyObject(child.gameObject, copy.transform, scripts);
			}
			return copy;
		}

		public static void Destroy(Object obj) {
			Engine.remove((GameObject)obj);
		}

		// There is one scene, so nothing is ever unloaded.
		public static void DontDestroyOnLoad(Object target) {}

		public static Object FindObjectOfType(Type type) {
			return Engine.activeParts<Component>().Find(type.IsInstanceOfType);
		}
	}
}
