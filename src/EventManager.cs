/*
 * Keeps one static EventManager reference: Awake stores the newest instance, and Instance searches
 * the scene when none is stored.
 */
using UnityEngine;

public class EventManager : MonoBehaviour {
	public delegate void ClickAction ();

	private static EventManager s_Instance = null;

	void Awake () {
		s_Instance = this;
	}

	// Use this for initialization
	void Start () {}

	public static EventManager Instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType (typeof(EventManager)) as EventManager;
			}
			return s_Instance;
		}
	}
}
