using System;
using UnityEngine;
using Xunit;

// The scene, the scripts' statics and PlayerPrefs are shared: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Scripts tested without the example's scene.
public class ScriptTests {

	[Fact]
	public void WhiteAndShadowSetTheirRendererColour () {
		Engine.Clear ();
		GameObject white = new GameObject ("White");
		Renderer whiteRend = white.AddComponent<Renderer> ();
		whiteRend.material.color = Color.black;
		white.AddComponent<White> ();
		GameObject shadow = new GameObject ("Shadow");
		Renderer shadowRend = shadow.AddComponent<Renderer> ();
		shadow.AddComponent<Shadow> ();
		Engine.Begin ();
		Engine.Frame ();

		// Channels of 1 and above show as full white.
		Color color = whiteRend.material.color;
		Assert.True (color.r >= 1 && color.g >= 1 && color.b >= 1 && color.a == 1, color.ToString ());
		Assert.Equal (new Color (0, 0, 0, 0.2f), shadowRend.material.color);
	}

	[Fact]
	public void HexToColorReadsSixOrEightDigits () {
		Assert.Equal ((Color)new Color32 (255, 128, 0, 255), Box.hexToColor ("#FF8000"));
		Assert.Equal ((Color)new Color32 (0x12, 0x34, 0x56, 0x78), Box.hexToColor ("0x12345678"));
		Assert.ThrowsAny<ArgumentException> (() => Box.hexToColor ("#FFF"));
	}

	[Fact]
	public void EventManagerInstanceIsTheAwakeOneElseFoundInTheScene () {
		Engine.Clear ();
		EventManager asleep = new GameObject ("EventManager").AddComponent<EventManager> ();
		Assert.Same (asleep, EventManager.Instance);

		// A new scene: the most recently woken instance wins over the first one in the scene.
		Engine.Clear ();
		new GameObject ("First").AddComponent<EventManager> ();
		EventManager last = new GameObject ("Last").AddComponent<EventManager> ();
		Engine.Begin ();
		Assert.Same (last, EventManager.Instance);
	}
}
