using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: builds the scene and the prefabs that the scripts look up by name, starts
/// it, runs the frames and passes the taps. Usage: Example F1 F2 ... taps at those frame numbers.
/// </summary>
public static class Program {

	// The texts the scripts write the scores to, and that the example prints.
	static readonly string[] scoreTexts = { "Score", "Score_end", "Score_endBest" };

	public static void BuildScene () {
		// Prefabs, outside the scene.
		GameObject shadow = Engine.Prefab ("Shadow");
		shadow.AddComponent<Renderer> ();
		shadow.AddComponent<Shadow> ();

		GameObject trap = Engine.Prefab ("Trap");
		trap.AddComponent<TrapScr> ().shadowObj = shadow;
		trap.AddComponent<Renderer> ();
		trap.AddComponent<MeshFilter> ();
		trap.AddComponent<Collider> ();
		trap.AddComponent<Rigidbody> ();
		trap.AddComponent<ParticleSystem> ();
		trap.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);

		// No collider: DebCameraScr reads the name of whatever it touches as a number.
		GameObject longCube = Engine.Prefab ("LongCube");
		longCube.AddComponent<Renderer> ();
		longCube.AddComponent<MeshFilter> ();

		GameObject box = Engine.Prefab ("Box");
		Box boxSc = box.AddComponent<Box> ();
		boxSc.longObject = longCube;
		boxSc.trapObj = trap;
		box.AddComponent<Renderer> ();
		box.AddComponent<Rigidbody> ();
		box.AddComponent<Collider> ();

		GameObject mapManager = Engine.Prefab ("MapManager");
		mapManager.AddComponent<MapManagerScr> ().boxObj = box;
		mapManager.AddComponent<AudioSource> ();

		// Scene objects, GameManager last: the map manager finds the others by name.
		GameObject hero = new GameObject ("Hero");
		hero.AddComponent<HeroScr> ();
		hero.AddComponent<Collider> ();
		hero.AddComponent<Renderer> ();
		hero.AddComponent<White> ();
		hero.transform.localScale = new Vector3 (0.1f, 1, 0.1f);
		// Over tile 79, the near tip of the starting tiles.
		hero.transform.position = new Vector3 (-4.242f, -0.5f, 0);

		GameObject cam = new GameObject ("Main Camera");
		cam.AddComponent<MainCamera> ();
		cam.transform.position = new Vector3 (-4.242f, 6, -8);

		// A bar across the whole grid, four units behind the hero.
		GameObject debCamera = new GameObject ("DebCamera");
		debCamera.AddComponent<DebCameraScr> ();
		debCamera.AddComponent<Collider> ();
		debCamera.transform.parent = cam.transform;
		debCamera.transform.position = new Vector3 (-4.242f, -1, -4);
		debCamera.transform.localScale = new Vector3 (40, 1, 0.5f);

		new GameObject ("Light1").AddComponent<Light> ();
		new GameObject ("Light2").AddComponent<Light> ();

		GameObject canvas = new GameObject ("Canvas");
		canvas.AddComponent<Canvas> ();
		foreach (string name in scoreTexts) {
			GameObject text = new GameObject (name);
			text.AddComponent<Text> ();
			text.transform.parent = canvas.transform;
		}

		new GameObject ("EventManager").AddComponent<EventManager> ();

		new GameObject ("GameManager").AddComponent<GameManager> ().mapManager = mapManager;
	}

	public static string ShownText (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	static void Main (string[] args) {
		int[] taps = args.Select (int.Parse).ToArray ();
		BuildScene ();
		Engine.Begin ();
		int last = taps.Length > 0 ? taps.Max () : 0;
		for (int frame = 1; frame <= last + 600; frame++) {
			if (taps.Contains (frame)) {
				Engine.Tap ();
			}
			Engine.Frame ();
		}
		foreach (string name in scoreTexts) {
			Console.WriteLine (name + ": " + ShownText (name));
		}
	}
}
