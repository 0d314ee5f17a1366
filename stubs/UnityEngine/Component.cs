// Stand-in for Unity's engine, not Unity: components, scripts and the transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		// Instantiate copies every field as it is.
		internal virtual Component copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken;
		internal bool started;

		public static void print(object message) {
			Console.WriteLine(message);
		}

		public void StartCoroutine(IEnumerator routine) {
			Engine.startRoutine(routine);
		}

		internal override Component copy() {
			MonoBehaviour script = (MonoBehaviour)base.copy();
			script.awoken = false;
			script.started = false;
			return script;
		}
	}

	// Parents in this game are neither turned nor scaled, so a world position is the parent's plus
	// the local one.
	public class Transform : Component {
		Transform parentTr;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return parentTr == null ? localPosition : parentTr.position + localPosition; }
			set { localPosition = parentTr == null ? value : value - parentTr.position; }
		}

		// Setting the parent keeps the world position.
		public Transform parent {
			get { return parentTr; }
			set {
				Vector3 world = position;
				attach(value);
				position = world;
			}
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		internal void attach(Transform newParent) {
			if (parentTr != null) parentTr.children.Remove(this);
			parentTr = newParent;
			if (newParent != null) newParent.children.Add(this);
		}
	}
}
