using UnityEngine;

/// <summary>
/// The player's cube. A tap starts a round, and while it runs each tap switches between the two
/// diagonals (+x, +z) and (-x, +z).
/// </summary>
public class HeroScr : MonoBehaviour {

	public float speed = 3f;

	private MapManagerScr mapSc;
	private Vector3 startPos;
	private Vector3 direction;
	private bool run = false;

	void Awake () {
		startPos = transform.position;
		restart ();
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			if (!run) {
				mapSc.restart ();
				mapSc.cameraOn ();
				run = true;
			} else {
				direction.x = -direction.x;
			}
		}
		// One tile is 1 unit along a diagonal, so a tile is crossed every 1/speed seconds.
		if (run) {
			transform.position = transform.position + direction * speed * Time.deltaTime;
		}
	}

	public void setMap (MapManagerScr _map){
		mapSc = _map;
	}

	public void restart (){
		transform.position = startPos;
		direction = new Vector3 (1, 0, 1).normalized;
	}

	/// <summary>
	/// Called by a tile the hero touches while it is unlit or sunk. Outside a round it is ignored,
	/// since the hero starts on an unlit tile.
	/// </summary>
	public void finishRound (){
		if (run) {
			run = false;
			mapSc.endOn ();
		}
	}
}
