using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs played in the example's scene, built by the example's own code.
public class GameTests {

	Transform hero;
	Box[] tiles;
	int framesRun;
	float heading = 1;

	// A new start of the program, with its own PlayerPrefs file unless one is given.
	void startGame (int seed, string prefs = null) {
		Engine.Clear ();
		PlayerPrefs.path = prefs ?? Path.GetTempFileName ();
		UnityEngine.Random.InitState (seed);
		Program.BuildScene ();
		Engine.Begin ();
		hero = GameObject.Find ("Hero").transform;
		tiles = Enumerable.Range (0, 165).Select (name => GameObject.Find (name.ToString ()).GetComponent<Box> ()).ToArray ();
	}

	void frames (int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame ();
			framesRun++;
		}
	}

	// A tap, then its frame. The first one starts a round, and from then on the hero is on a tile
	// every 20 frames.
	void tap () {
		Engine.Tap ();
		framesRun = 0;
		frames (1);
	}

	bool lit (int name) {
		return tiles[name].getBoxStat ();
	}

	// The lit, unsunk tile whose centre is at (x, z), if any.
	Box litTileAt (float x, float z) {
		return tiles.FirstOrDefault (box => box.getBoxStat () && box.transform.position.y > -1.5f
			&& Math.Abs (box.transform.position.x - x) < 0.2f && Math.Abs (box.transform.position.z - z) < 0.2f);
	}

	// How many lit tiles in a row, up to depth, lie ahead of (x, z) on the diagonal with that
	// heading, turning where it goes further.
	int wayAhead (Vector3 at, float side, int depth) {
		Box next = depth > 0 ? litTileAt (at.x + side * 0.707f, at.z + 0.707f) : null;
		if (next == null) {
			return 0;
		}
		at = next.transform.position;
		return 1 + Math.Max (wayAhead (at, 1, depth - 1), wayAhead (at, -1, depth - 1));
	}

	// Plays as a player would after the starting tap: on each tile it taps when the lit way ahead
	// on the other diagonal goes further.
	void steer (int count) {
		for (int i = 0; i < count; i++) {
			if (framesRun % 20 == 0 && wayAhead (hero.position, -heading, 8) > wayAhead (hero.position, heading, 8)) {
				Engine.Tap ();
				heading = -heading;
			}
			frames (1);
		}
	}

	static string shown (string name) {
		return Program.ShownText (name);
	}

	[Fact]
	public void StartBuildsTheGrid () {
		StringWriter output = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (output);
		startGame (4);
		Console.SetOut (console);

		Assert.Contains ("Hi GameManager", output.ToString ());
		for (int name = 0; name < 165; name++) {
			Assert.Equal (name.ToString (), tiles[name].name);
			Assert.Equal (name < 83 ? "Part1" : "Part2", tiles[name].transform.parent.name);
			Assert.False (lit (name));
		}
		Assert.Equal ("0", shown ("Score"));

		GameManager first = GameManager.instance;
		UnityEngine.Object second = UnityEngine.Object.Instantiate (GameObject.Find ("GameManager"));
		Assert.True (second == null);
		Assert.Null (GameObject.Find ("GameManager(Clone)"));
		Assert.Same (first, GameManager.instance);
	}

	[Fact]
	public void TapStartsARound () {
		startGame (4);
		frames (5);
		tap ();

		foreach (int name in new[] { 79, 74, 69, 64, 46 }) {
			Assert.True (lit (name), "tile " + name);
		}
		// A lit way runs through Part2, from its near row to its far row.
		Vector3 near = tiles[Enumerable.Range (160, 5).First (lit)].transform.position;
		Assert.Equal (14, Math.Max (wayAhead (near, 1, 20), wayAhead (near, -1, 20)));
		Assert.Equal (5, Enumerable.Range (83, 82).Count (name => tiles[name].transform.GetChild (1).gameObject.name == "200"));
		Assert.Equal ("0", shown ("Score"));
		Assert.NotNull (GameObject.Find ("DebCamera"));
	}

	[Fact]
	public void HeroRunsAndTurnsWithTheCamerasInTow () {
		startGame (4);
		Transform cam = GameObject.Find ("Main Camera").transform;
		Transform debCam = GameObject.Find ("DebCamera").transform;
		Vector3 camOffset = cam.position - hero.position;
		Vector3 debCamOffset = debCam.position - hero.position;
		Vector3 start = hero.position;

		tap ();
		frames (19);
		Assert.True (hero.position.x > start.x && hero.position.z > start.z);
		Vector3 turn = hero.position;
		tap ();
		frames (9);
		Assert.True (hero.position.x < turn.x && hero.position.z > turn.z);

		foreach (Vector3 offset in new[] { cam.position - hero.position - camOffset, debCam.position - hero.position - debCamOffset }) {
			Assert.True (Math.Abs (offset.x) + Math.Abs (offset.y) + Math.Abs (offset.z) < 1e-3f);
		}
	}
}
