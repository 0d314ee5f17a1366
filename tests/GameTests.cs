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
		Assert.Equal (5, Enumerable.Range (83, 82).Count (gem));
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

	bool gem (int name) {
		return tiles[name].transform.GetChild (1).gameObject.name == "200";
	}

	Color longCubeColor (int name) {
		return tiles[name].transform.GetChild (0).GetComponent<Renderer> ().material.color;
	}

	void steerUntil (Func<bool> done) {
		for (int i = 0; i < 3000 && !done (); i++) {
			steer (1);
		}
		Assert.True (done ());
	}

	[Fact]
	public void CrossingLitTilesPaintsThemAndScores () {
		startGame (4);
		tap ();
		frames (59);

		foreach (int name in new[] { 74, 69, 64 }) {
			Assert.Equal (Color.white, longCubeColor (name));
		}
		Assert.Equal (Color.gray, longCubeColor (79));
		Assert.Equal ("3", shown ("Score"));
	}

	[Fact]
	public void GemGivesTwoPointsAndASound () {
		startGame (4);
		tap ();
		tiles[69].trapOn ();
		AudioSource sound = GameObject.Find ("MapManager(Clone)").GetComponent<AudioSource> ();
		Assert.False (sound.isPlaying);
		frames (59);

		Assert.Equal ("5", shown ("Score"));
		Assert.True (sound.isPlaying);
		GameObject picked = tiles[69].transform.GetChild (1).gameObject;
		Assert.False (picked.activeSelf);
		Assert.Equal ("201", picked.name);
	}

	[Fact]
	public void RunningOffTheRouteEndsTheRoundAndKeepsTheBest () {
		string prefs = Path.GetTempFileName ();
		startGame (4, prefs);
		tap ();
		tiles[69].trapOn ();
		frames (200);
		string best = shown ("Score_end");
		Assert.NotEqual ("", best);
		Assert.Equal (best, shown ("Score_endBest"));
		Assert.Equal (best, PlayerPrefs.GetInt ("Player Score").ToString ());
		Vector3 stopped = hero.position;
		frames (10);
		Assert.Equal (stopped.z, hero.position.z);

		// A new start of the program, the same round without the gem.
		startGame (4, prefs);
		tap ();
		frames (200);
		Assert.Equal ((int.Parse (best) - 2).ToString (), shown ("Score_end"));
		Assert.Equal (best, shown ("Score_endBest"));
		Assert.Equal (best, PlayerPrefs.GetInt ("Player Score").ToString ());
	}

	[Fact]
	public void NewRoundClearsTheScoreAndKeepsTheBestShown () {
		startGame (4);
		tap ();
		frames (200);
		string best = shown ("Score_endBest");
		Assert.NotEqual ("0", best);
		tap ();

		Assert.Equal ("0", shown ("Score"));
		Assert.Equal (best, shown ("Score_endBest"));
	}

	[Fact]
	public void PassedLitTilesSinkAndBecomeTraps () {
		startGame (4);
		tap ();
		steer (150);

		Assert.True (tiles[79].transform.localPosition.y < -4.9f);
		Assert.False (tiles[79].transform.GetChild (0).GetComponent<Renderer> ().enabled);
		Assert.Equal (-1, tiles[80].transform.localPosition.y);
		Assert.Equal ("", shown ("Score_end"));
		hero.position = tiles[79].transform.position;
		frames (1);
		Assert.NotEqual ("", shown ("Score_end"));
	}

	[Fact]
	public void PassedPartJumpsAheadWithANewRoute () {
		startGame (4);
		tap ();
		Transform part1 = GameObject.Find ("Part1").transform;
		Transform part2 = GameObject.Find ("Part2").transform;

		steerUntil (() => part1.position.z > part2.position.z);
		Assert.Equal (part2.position.z + 9.898f, part1.position.z, 3);
		Assert.Contains (Enumerable.Range (1, 3), lit);
		Assert.All (Enumerable.Range (0, 83).Where (lit), name => Assert.Equal (-1, tiles[name].transform.localPosition.y));
		Assert.Contains (Enumerable.Range (0, 83), gem);

		steerUntil (() => part2.position.z > part1.position.z);
		Assert.Equal (part1.position.z + 11.312f, part2.position.z, 3);
		Assert.Contains (Enumerable.Range (83, 5), lit);
		Assert.Contains (Enumerable.Range (83, 82), gem);

		// The DebCamera is armed again: Part1 jumps once more.
		float part1Z = part1.position.z;
		steerUntil (() => part1.position.z > part1Z);
		Assert.Equal ("", shown ("Score_end"));
	}

	[Fact]
	public void HundredPointsFadeTheLightsToANewTint () {
		startGame (4);
		tap ();
		MapManagerScr map = GameObject.Find ("MapManager(Clone)").GetComponent<MapManagerScr> ();
		Light light1 = GameObject.Find ("Light1").GetComponent<Light> ();
		Light light2 = GameObject.Find ("Light2").GetComponent<Light> ();
		for (int i = 0; i < 101; i++) {
			map.scorePlus (0);
		}
		frames (1);
		Assert.Equal (Color.white, light1.color);

		map.scorePlus (0);
		frames (1000);
		Color tint = light1.color;
		Assert.NotEqual (Color.white, tint);
		// The fade ends within 1e-5 of the tint, whose channels are at most 0.5.
		Assert.True (tint.r < 0.5001f && tint.g < 0.5001f && tint.b < 0.5001f, tint.ToString ());
		Assert.Equal (tint, light2.color);

		// The fade has ended, so the next hundred points start another one.
		for (int i = 0; i < 102; i++) {
			map.scorePlus (0);
		}
		frames (60);
		Assert.NotEqual (tint, light1.color);
	}
}
