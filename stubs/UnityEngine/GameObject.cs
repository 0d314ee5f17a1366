// Stand-in for Unity's engine, not Unity: an object of the scene (or a prefab) and its components.
using System.Collections.Generic;

namespace UnityEngine {
	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		bool active = true;

		public Transform transform { get; }

		public GameObject(string name) : this(name, true) {}

		internal GameObject(string name, bool inScene) {
			this.name = name;
			this.inScene = inScene;
			transform = new Transform();
			transform.gameObject = this;
			if (inScene) Engine.objects.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T part = new T();
			part.gameObject = this;
			components.Add(part);
			if (inScene && Engine.begun && activeInHierarchy && part is MonoBehaviour script) Engine.wake(script);
			return part;
		}

		public T GetComponent<T>() {
			foreach (Component part in components) {
				if (part is T found) return found;
			}
			return default(T);
		}

		// The first active scene object of that name, at any depth.
		public static GameObject Find(string name) {
			foreach (GameObject obj in Engine.objects) {
				if (obj.name == name && obj.activeInHierarchy) return obj;
			}
			return null;
		}
	}
}
