using UnityEngine;

/// <summary>
/// Keeps its offset from the Hero, so its child, the DebCamera trigger, trails the hero.
/// </summary>
public class MainCamera : MonoBehaviour {

	private Transform hero;
	private Vector3 startPos;
	private Vector3 offset;

	void Start () {
		hero = GameObject.Find ("Hero").transform;
		startPos = transform.position;
		offset = startPos - hero.position;
	}

	// Update is called once per frame
	void Update () {
		transform.position = hero.position + offset;
	}

	public void restart (){
		transform.position = startPos;
	}
}
