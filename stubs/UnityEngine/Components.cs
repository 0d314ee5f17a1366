// Stand-in for Unity's engine, not Unity: the built-in components the game uses. Nothing is drawn,
// lit, simulated or heard; they hold what the scripts set and read.

namespace UnityEngine {
	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();

		// Each copy gets its own material, as Unity's .material does.
		internal override Component copy() {
			Renderer copied = (Renderer)base.copy();
			copied.material = new Material();
			copied.material.color = material.color;
			return copied;
		}
	}

	public class Mesh {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];

		public void Clear() {
			vertices = new Vector3[0];
			triangles = new int[0];
			uv = new Vector2[0];
		}

		// A renderer's work: nothing to do here.
		public void Optimize() {}
		public void RecalculateNormals() {}
	}

	public class MeshFilter : Component {
		public Mesh mesh = new Mesh();

		// Each copy gets its own mesh, as Unity's .mesh does.
		internal override Component copy() {
			MeshFilter copied = (MeshFilter)base.copy();
			copied.mesh = new Mesh();
			copied.mesh.vertices = mesh.vertices;
			copied.mesh.triangles = mesh.triangles;
			copied.mesh.uv = mesh.uv;
			return copied;
		}
	}

	public class Rigidbody : Component {
		public Vector3 angularVelocity;
	}

	// A box centred on its object, as large as the object's localScale; see Engine.
	public class Collider : Component {}

	public class ParticleSystem : Component {}

	public class Canvas : Component {}

	public class Light : Component {
		public Color color = Color.white;
	}

	public class AudioSource : Component {
		// Records that the sound was played.
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}
	}
}
