/*
 * Gives the object's material a fixed color as soon as it wakes.
 */
using UnityEngine;

public class White : MonoBehaviour {
	
	Renderer rend;
	// Use this for initialization
	void Awake () {
		rend=GetComponent<Renderer>();
		Color color=new Color(64,64,64,1);
		rend.material.color=color;
	}
}
