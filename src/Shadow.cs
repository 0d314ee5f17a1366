/*
 * Tints the attached renderer's material black at 20% opacity when it starts.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
	
	Renderer rend;
	Color color;
	// Use this for initialization
	void Start () {
		rend=GetComponent<Renderer>();
		rend.material.color=Color.black;
		
		// Color is a struct, so alpha is changed on a copy and then written back.
		color=rend.material.color;
		color.a=0.2f;
		rend.material.color=color;
	}
}
