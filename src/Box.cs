/*
 * Builds a gray floor tile that, on Awake, gets two children: one with a three-face mesh and one
 * holding a trap. After setMap and on(), the hero's first touch paints the tile white and adds
 * score, but a touch while trap is set ends the round. A DebCamera touch or drop() makes Update
 * sink the tile 0.1 per frame until it is below -4.9. A sink started by drop() then asks the map
 * to move part 1 or part 2 up. The GameObject name must be a number, because its range picks this
 * behaviour.
 */
using UnityEngine;
using System;
using System.Globalization;

public class Box : MonoBehaviour {
	public GameObject 	longObject;
	public GameObject	trapObj;
	private TrapScr trapSc;
	public uint	num;
	private Rigidbody   rb;
	private Renderer	rend;
	private Renderer	rendTet;
	private Collider	col;
	private bool		notPainted    = true; 
	private bool		dropOff       = true; 
	private bool		trap          = true;
	private Vector3		startPoint;
	private Color		defCol;
	private float		duration      = 5f;
	private uint		myName;
	private bool		firstStart    = true;

	private GameObject	map;
	private MapManagerScr mapSc;

	private	bool		boxStat;
	private	bool		point;
	private	Transform	tmpTrans;
	private	Vector3		tmpVector3;
	private	Quaternion	tmpRotation;

	private HeroScr heroSc;
	private bool	lastDrop;
	private bool	Drop;
	private bool	ColorChange;
	private float	t;

	void Awake() {
		rend  = GetComponent<Renderer>();
		rb    = GetComponent<Rigidbody>();
		col   = GetComponent<Collider>();
		rend.material.color = Color.gray;
		defCol              = rend.material.color;
		heroSc              = GameObject.Find("Hero").GetComponent<HeroScr>();//получаем скрипт кубика
		//создание дочернего длинного куба
		tmpVector3 = gameObject.transform.localPosition;
		tmpRotation = longObject.transform.rotation;

		GameObject clone =  (GameObject)Instantiate (longObject, tmpVector3, tmpRotation);
		clone.transform.parent = gameObject.transform;

		// From here on rend is the child's renderer, so all later hiding and recoloring act on the
		// child, not on the box.
		rend = clone.GetComponent<Renderer>();
		rend.material.color = Color.gray;
		longObject = clone;

		tmpVector3 = longObject.transform.localPosition;
		// Lowers the child one unit in local space under its new parent.
		tmpVector3.y--;
		longObject.transform.localPosition = tmpVector3;

		Mesh longCube = longObject.GetComponent<MeshFilter>().mesh; 

		// Four vertices per quad give three flat faces; triangles index into this array, so change
		// both arrays together.
		Vector3[] myVertices = {
			// top(left=-x)
			new Vector3( 1, 1,-1)
			,new Vector3(-1, 1,-1)
			,new Vector3( 1,-1,-1)
			,new Vector3(-1,-1,-1)
			// right(-z)
			,new Vector3( 1, 1, 1)
			,new Vector3( 1, 1,-1)
			,new Vector3( 1,-1, 1)
			,new Vector3( 1,-1,-1)
			// bottom(near=-z)
			,new Vector3(-1, 1,-1)
			,new Vector3( 1, 1,-1)
			,new Vector3(-1, 1, 1)
			,new Vector3( 1, 1, 1)
		};

		int[] myTriangles = {
			//top
			0,2,3
			,3,1,0
			//right
			,4,6,7
			,7,5,4
			//bottom
			,8,10,11
			,11,9,8
		};

		Vector2[] myUVs = {
			// top
			new Vector2(0, 1), new Vector2(0, 0), new Vector2(1, 1), new Vector2(1, 0)
			// right
			,new Vector2(0, 1), new Vector2(0, 0), new Vector2(1, 1), new Vector2(1, 0)
			// bottom
			,new Vector2(0, 1), new Vector2(0, 0), new Vector2(1, 1), new Vector2(1, 0)
		};

		longCube.Clear();
		longCube.vertices  = myVertices;
		longCube.triangles = myTriangles;
		longCube.uv        = myUVs;
		longCube.Optimize();
		longCube.RecalculateNormals();

		//создание дочернего объекта для ловушки
		tmpVector3 = gameObject.transform.localPosition;
		tmpRotation = trapObj.transform.rotation;

		clone =  (GameObject)Instantiate (trapObj, tmpVector3, tmpRotation);
		trapObj = clone;
		trapSc = trapObj.GetComponent<TrapScr>();
		
		clone.transform.parent = gameObject.transform;		
		trapObj = clone;
		
		rend.enabled = false;
		
	}

	/// <summary>
	/// Reads RRGGBB after stripping 0x or #, with optional AA; e.g. "#FF8000" gives 255,128,0 with
	/// alpha 255. Fewer than six digits throws.
	/// </summary>
	public static Color hexToColor (string hex) {
	    hex = hex.Replace ("0x", string.Empty);
	    hex = hex.Replace ("#", string.Empty);
	    byte a = 255;
	    byte r = byte.Parse (hex.Substring (0,2), System.Globalization.NumberStyles.HexNumber);
	    byte g = byte.Parse (hex.Substring (2,2), System.Globalization.NumberStyles.HexNumber);
	    byte b = byte.Parse (hex.Substring (4,2), System.Globalization.NumberStyles.HexNumber);
	    if (hex.Length == 8){
	        a = byte.Parse(hex.Substring (6,2), System.Globalization.NumberStyles.HexNumber);
	    }
	    return new Color32(r,g,b,a);
	}	

	// Use this for initialization
	void Start () {
		startPoint = gameObject.transform.localPosition;
		// Throws unless the name is a plain unsigned number; the ranges in Update and
		// OnTriggerEnter rely on it.
		myName = uint.Parse(name);
	}

	public void decorOn(){
		
	}
	
	// Update is called once per frame
	void Update () {
		if( Drop ) {
			tmpVector3 = rb.transform.localPosition;
			tmpVector3.y -= 0.1f;
			rb.transform.localPosition = tmpVector3;
			// From a local height of 0 this takes about 50 frames; after that the trap is reset
			// and trap is set, so a hero touch now ends the round.
			if( rb.transform.localPosition.y < -4.9f ) {
				trapSc.off();
				Drop 	= false;
				rend.enabled = false;
				trap = true;
			}
		}else if( lastDrop ){
			tmpVector3 = rb.transform.localPosition;
			tmpVector3.y -= 0.1f;
			rb.transform.localPosition = tmpVector3;
			if( rb.transform.localPosition.y < -4.9f ) {
				trapSc.off();
				lastDrop 	= false;
				// Boxes 0–29 move map part 1 up and 69–97 part 2; other names just stop sinking.
				if(myName < 30 ){
					mapSc.moveUpPart1();
				}else if(myName > 68 && myName < 98) {
					mapSc.moveUpPart2();
				}
			}
		}
	}

	public void activeOn(){
	}

	public void on () {
		lastDrop    = false;
		dropOff 	= false;

		rend.enabled = true;
		boxStat		= true;
		trap		= false;
		notPainted 	= true; 
		dropOff     = true; 
		// Clears trap so the hero paints instead of dying, and puts the tile back at the position
		// saved in Start.
		gameObject.transform.localPosition = startPoint;
	}

	public void drop () {
		lastDrop    = true;
		// Clearing dropOff stops a later DebCamera touch from also starting Drop.
		dropOff 	= false;
	}

	public bool getBoxStat () {
		return boxStat;
	}

	public bool getTrapStat () {
		return point;
	}

	public void trapOn () {
		point = true;
		trapSc.madePoint();
	}

	public void free () {
		// Returns the box to its hidden, gray trap state and stops any sinking in progress.
		trapSc.off();
		Drop 	 = false;
		lastDrop = false;
		boxStat  = false;
		dropOff  = false;
		trap	 = true;
		notPainted= true; 
		rend.material.color	= defCol;
		rend.enabled		= false;
		gameObject.transform.localPosition = startPoint;
		point = false;
		ColorChange = false;
	}

	void OnTriggerEnter (Collider other){
		if(other.name == "DebCamera" && dropOff && boxStat){
			// Names 0–4 and 83–87 are sunk by DebCameraScr through drop(), so here they only clear
			// dropOff.
			if (myName < 5){
				dropOff = false;
			} else if ( myName > 82 && myName < 88){
				dropOff = false;
			} else {
				dropOff = false;
				Drop	= true;
			}
		} else if (notPainted && other.name == "Hero" && !trap && boxStat){
			//закраска
			notPainted      = false;
			rend.material.color = Color.white;
			mapSc.scorePlus(0);
		} else if (trap && other.name == "Hero"){
			//Смерть
			heroSc.finishRound();
		}
	}

	public void setMap (MapManagerScr _map){
		// Must run before the hero paints or a drop() sink ends, since both use mapSc.
		mapSc = _map;
		trapSc.setMap(mapSc);
	}
}
