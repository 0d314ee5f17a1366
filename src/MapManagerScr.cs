/*
 * Builds a floor of two tile blocks, Part1 and Part2, that can leapfrog each other along z. It
 * lights random routes and traps in each block, and it also keeps the score and tints two lights.
 * Awake finds the scene objects and builds both blocks once. restart frees every tile, lights the
 * opening layout and resets score, lights and cameras. moveUpPart1 and moveUpPart2 move one block
 * past the other and relight it, steering each new route toward the start tile last chosen in the
 * other block. Routes are walks over ar_boxes indices in steps of 5 or 6, carried between methods
 * by the shared fields position, oldPos and box.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MapManagerScr : MonoBehaviour {

	/// <summary>
	/// Tile prefab that addPart clones. makeMap later stores each lit tile in this same field, so
	/// it holds the prefab only until madeGame has built both blocks.
	/// </summary>
	public GameObject boxObj;
	/// <summary>
	/// Rate of the light fade in Update: each frame the lights move smoothing times deltaTime of
	/// the way to the target color.
	/// </summary>
	private float smoothing = 1f;
	/// <summary>
	/// Cap on each channel of a new light color, so every channel ends up between 0 and 0.5.
	/// </summary>
	private float maxC = 0.5f;

	private	uint m1=2;
	private	uint m2=3;




	//part
	private float step = 11.312f;
	/// <summary>
	/// Part1's rows span local z 0 to 9.898, which is 14 half steps. step2 therefore puts a moved
	/// Part1 one half step past Part2's top row at local 9.191. step, which is 16 half steps, puts
	/// Part2's first row at local -0.707 one half step past Part1's top row at 9.898.
	/// </summary>
	private float step2 = 9.898f;

	/// <summary>
	/// Empty parent objects made in addPart; moving one moves its whole block of tiles.
	/// </summary>
	private	GameObject part1;
	private	GameObject part2;
	/// <summary>
	/// All 165 tiles, Part1 then Part2, ordered so that index i holds the tile named i (0..164);
	/// route code indexes it directly by tile number.
	/// </summary>
	private  List<GameObject> ar_boxes = new List<GameObject>();
	/// <summary>
	/// Each block's tiles in creation order until madeGame reverses them; freePart and trapOn work
	/// on these per block.
	/// </summary>
	private  List<GameObject> ar_boxesPart1 = new List<GameObject>();
	private  List<GameObject> ar_boxesPart2 = new List<GameObject>();

	private	 GameObject tempObj;
	private	 GameObject debCam;
	private	 DebCameraScr debCamSc;
	private  Light light1;
	private  Light light2;
	private  Color lightColDef;


	private	 HeroScr heroSc;
	/// <summary>
	/// Index of the tile the current route walk has reached, read and written by every route
	/// method.
	/// </summary>
	private	 uint position;
	/// <summary>
	/// Start tile of the last route begun with _pos 0, so extra branches from makeMap restart at
	/// the same tile.
	/// </summary>
	private	 uint oldPos;
	/// <summary>
	/// Start tiles of the latest route in each block; getPointPos reads the other block's value to
	/// choose how a route ends.
	/// </summary>
	private	 uint part1Pos;
	private	 uint part2Pos;
	/// <summary>
	/// Block positions right after madeGame, which restart puts back.
	/// </summary>
	private Vector3 startPos1;
	private Vector3 startPos2;
	private	MainCamera cam;
	private int score=0;
	/// <summary>
	/// Counts scorePlus calls since the last color change was started.
	/// </summary>
	private int scoreCounter=0;
	private Text scoreTxt;
	private Canvas canvas;
	private AudioSource myAudio;
	private int bestScore;



	/// <summary>
	/// 1 while Update is fading the lights, 0 otherwise; scorePlus starts a new color only when it
	/// is 0.
	/// </summary>
	private	 uint changeLight;
	private	 Color lColorOld;
	private	 Color lColorNew;

	private 	float red=0.0f;
	private 	float green=0.0f;
	private 	float blue=0.0f;



	/// <summary>
	/// Spacing between tiles. halfSize is half of size, so rows that sit next to each other are
	/// offset by half a tile.
	/// </summary>
	private	float size = 1.414f;
	private	float halfSize = 0.707f;



	int tmpNum;
	/// <summary>
	/// Tile component last fetched. getRandomPos parses this tile's name, so callers load it with
	/// the tile at position first. The betweenNum and box.on pairs in getPointPos light whatever it
	/// holds.
	/// </summary>
	Box box;
	int tmpInt;
	Transform tmpTrans;
	Vector3 tmpVector3a;
	Vector3 tmpVector3b;
	Quaternion tmpRotation;
	public static MapManagerScr instance = null;

	// Use this for initialization

	void Awake()
	{
		myAudio= transform.GetComponent<AudioSource>();

		// Scene objects are looked up by exact name; a missing object makes the chained
		// GetComponent or setMap call throw and stops Awake.
		debCam = GameObject.Find ("DebCamera");
		debCamSc = debCam.GetComponent<DebCameraScr>();
		debCamSc.setMap (this);

		tempObj = GameObject.Find ("Hero");
		heroSc = tempObj.GetComponent<HeroScr>();
		heroSc.setMap (this);

		tempObj = GameObject.Find ("Main Camera");
		cam = tempObj.GetComponent<MainCamera>();

		light1= GameObject.Find ("Light1").GetComponent<Light>();
		light2= GameObject.Find ("Light2").GetComponent<Light>();
		// Light1's starting color becomes the default that restart puts back on both lights.
		lightColDef = light1.color;

		scoreTxt = GameObject.Find ("Score").GetComponent<Text>();
		scoreTxt.text = "0";


		lColorOld = lightColDef;



		// GetInt gives 0 when the key was never saved, so the first positive score becomes the
		// best.
		bestScore = PlayerPrefs.GetInt ("Player Score");


		// Only builds the tiles; no route or trap is lit until restart runs.
		madeGame ();
	}



	/// <summary>
	/// Adds one point per call, and _snd 1 also plays the attached AudioSource. The counter rises
	/// 1..101 over the first 101 calls, so the 102nd call sees 101 &gt; 100, resets it and starts a
	/// new light color.
	/// </summary>
	public void scorePlus(int _snd){
		score++;
		if (_snd == 1) {
			myAudio.Play ();
		} 
		// If a fade is still running when the counter passes 100, the counter keeps climbing and
		// the change fires on the first call after the fade ends.
		if (scoreCounter > 100 && changeLight ==0) {
			scoreCounter = 0;
			ChangeL ();
		} else {
			scoreCounter++;
		}

		// Found again on every call because endOn points scoreTxt at other texts.
		scoreTxt = GameObject.Find ("Score").GetComponent<Text> ();
		scoreTxt.text = score.ToString ();
	}

	/// <summary>
	/// Shows the final score and the best score. A higher score is written under the key Awake
	/// reads and saved at once; a tie keeps the stored value.
	/// </summary>
	public void endOn(){
		scoreTxt = GameObject.Find ("Score_end").GetComponent<Text> ();
		scoreTxt.text = score.ToString ();
		// saving score
		if (score> bestScore){
			scoreTxt = GameObject.Find ("Score_endBest").GetComponent<Text> ();
			scoreTxt.text = score.ToString ();
			bestScore = score;
			PlayerPrefs.SetInt ("Player Score", bestScore);
			PlayerPrefs.Save();
		}else{
			scoreTxt = GameObject.Find ("Score_endBest").GetComponent<Text> ();
			scoreTxt.text = bestScore.ToString ();
		}
	}




	/// <summary>
	/// Each channel is Random.value clamped to maxC; for example, draws 0.8, 0.3 and 0.6 give (0.5,
	/// 0.3, 0.5). Raising changeLight hands the fade to Update.
	/// </summary>
	private void ChangeL(){
		
			changeLight = 0;

			red = UnityEngine.Random.value;
			if (red > maxC) {
				red = maxC;
			}
			green = UnityEngine.Random.value;
			if (green > maxC) {
				green = maxC;
			}
			blue = UnityEngine.Random.value;
			if (blue > maxC) {
				blue = maxC;
			}

				lColorNew = new Color (red, green, blue);
				changeLight = 1;

	}


	// Update is called once per frame
	void Update () {
		// The fade ends once light1 compares equal to the target; light2 is lerped alongside but
		// not tested.
		if (changeLight == 1) {
			if (light1.color == lColorNew) {
				changeLight=0 ;
			} else {

				// At 60 fps and smoothing 1, t is about 0.017, so each frame closes under 2% of
				// the remaining gap and the colors approach the target gradually.
				light2.color = Color.Lerp (light2.color, lColorNew, smoothing * Time.deltaTime);
				light1.color = Color.Lerp (light1.color, lColorNew, smoothing * Time.deltaTime);
			}
		}
	}

		
	/// <summary>
	/// Reversing each list makes names ascend (Part1 0..82, Part2 83..164), so after appending
	/// Part1 then Part2 the index in ar_boxes equals the tile name. The saved start positions
	/// include the shift addPart gave Part2.
	/// </summary>
	private void madeGame(){

		addPart (1);
		addPart (2);
		ar_boxesPart1.Reverse ();
		ar_boxesPart2.Reverse ();
		int i = 0;
		tmpNum = ar_boxesPart1.Count;
		for (i = 0; i < tmpNum; i++) {
			ar_boxes.Add (ar_boxesPart1[i]);		
		}
		tmpNum = ar_boxesPart2.Count;
		 i = 0;
		for (i = 0; i < tmpNum; i++) {
			ar_boxes.Add (ar_boxesPart2[i]);		
		}
		startPos1 = part1.transform.position;
		startPos2 = part2.transform.position;
	}



	/// <summary>
	/// Order matters here. Both blocks are freed before anything is lit. loadLvl_1 runs before the
	/// Part2 makeMap because that route picks its tail from part1Pos, which loadLvl_1 sets.
	/// </summary>
	public void restart(){

		debCamSc.off ();

		// Undoes any moves made by moveUpPart1 or moveUpPart2.
		part1.transform.position = startPos1;
		part2.transform.position = startPos2;

		heroSc.restart ();
		freePart (1);
		freePart (2);

		loadLvl_1 ();
		makeMap (0, 83, 86, 0);
		// Only Part2 gets traps here; the opening Part1 layout has none.
		trapOn (5, 2);

		// Drops any running fade along with the tint.
		light2.color = lightColDef;
		light1.color = lightColDef;
		changeLight = 0;
		score = 0;
		scoreCounter = 0;
		scoreTxt = GameObject.Find ("Score").GetComponent<Text> ();
		scoreTxt.text = "0";

		cam.restart ();
	}

	public void cameraOn(){
		debCamSc.on ();
	}

	/// <summary>
	/// Opening Part1 layout: an 11-tile random walk, then a fixed set of tiles between 46 and 79
	/// that is lit on every restart.
	/// </summary>
	private void loadLvl_1(){
		uint i = 0;
		GameObject tmpObj;
		// Int overload with an exclusive maximum, so the start is 1, 2 or 3.
		position = (uint)UnityEngine.Random.Range (1, 4);
		part1Pos = position;
		for (i = 0; i < 11; i++) {
			tmpObj = ar_boxes [(int)position];
			// box must hold this tile before getRandomPos, which parses its name.
			box = tmpObj.GetComponent<Box> ();
			box.on ();
			getRandomPos ();
		}
			tmpObj = ar_boxes [52];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [58];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [57];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [62];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [63];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [64];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [68];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [69];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [74];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [67];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [73];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [79];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [61];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [56];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [51];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

			tmpObj = ar_boxes [46];
			box = tmpObj.GetComponent<Box> ();
			box.on ();

	}


	/// <summary>
	/// Lights one route. _pos 0 picks a new start and stores it in part1Pos when _state is 1, or in
	/// part2Pos otherwise; any other _pos restarts from oldPos to add a branch. uint bounds make
	/// Random.Range use its float overload, whose maximum is inclusive. The truncated start is
	/// therefore _p1 to _p2-1, and _p2 only on an exact draw of the maximum.
	/// </summary>
	private void makeMap(uint _pos, uint _p1, uint _p2, uint _state ){
		uint i = 0;
		uint maxCyc = 15;
		if (_pos == 0) {
			position = (uint)UnityEngine.Random.Range (_p1, _p2);
			oldPos = position;
			if (_state == 1) {
				part1Pos = position;
			} else {
				part2Pos = position;
			}	
		} else {
			position = oldPos;
		}

		// A Part1 route lights 8 tiles and a Part2 route lights 10 before getPointPos extends the
		// tail; setting i to maxCyc ends the loop early. For example, a Part1 start of 2 ends its
		// 7 random steps between 37 and 44.
		for (i = 0; i < maxCyc; i++) {
			boxObj = ar_boxes [(int)position];
			box = boxObj.GetComponent<Box> ();
			box.on ();
			if (_state == 1) {
				if (i < 7) {
					getRandomPos ();
				} else {
					getPointPos (_state);
					i = maxCyc;
				}
			} else {
				if (i < 9) {
					getRandomPos ();
				} else {
					getPointPos (_state);
					i = maxCyc;
				}
			}

		}



	}

	/// <summary>
	/// Adds a scripted tail to a finished walk. Part1 acts only on end tiles 39..43, choosing by
	/// part2Pos (83..87); Part2 acts only on 133..136, choosing by part1Pos (1..4). Other end tiles
	/// or keys add nothing. Each betweenNum(a, b) then box.on() moves one step into [a, b] and
	/// lights that tile.
	/// </summary>
	private void getPointPos(uint _state){

		if (_state == 1) {					
			//1
			if (position == 39) {
			// For example, end 39 with part2Pos 83 lights 45. It then lights one tile in each of
			// 50..51, 56..57, 61..63, 67..68 and 72..73, each 5 or 6 past the previous one.
			// Finally it lights fixed tile 78, leaving position on the row-72 tile.
			switch (part2Pos) {
				case 83:
					boxObj = ar_boxes[45];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position = 45;
					betweenNum (50, 51);
					box.on ();
					betweenNum (56, 57);
					box.on ();
					betweenNum (61, 63);
					box.on ();
					betweenNum (67, 68);
					box.on ();
					betweenNum (72, 73);
					box.on ();
					boxObj = ar_boxes[78];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					break;
				case 84:

					boxObj = ar_boxes[45];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position = 45;
					betweenNum (50, 51);
					box.on ();
					betweenNum (56, 57);
					box.on ();
					betweenNum (61, 63);
					box.on ();
					betweenNum (67, 69);
					box.on ();
					betweenNum (72, 74);
					box.on ();
					betweenNum (78, 79);
					box.on ();
					break;
				case 85:

					boxObj = ar_boxes[45];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position = 45;
					betweenNum (50, 51);
					box.on ();
					betweenNum (56, 57);
					box.on ();
					betweenNum (61, 63);
					box.on ();
					betweenNum (67, 69);
					box.on ();
					betweenNum (73, 75);
					box.on ();
					betweenNum (79, 80);
					box.on ();
					break;
				case 86:
					
					boxObj = ar_boxes[45];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position = 45;
					betweenNum (50, 51);
					box.on ();
					betweenNum (56, 57);
					box.on ();
					betweenNum (62, 63);
					box.on ();
					betweenNum (68, 69);
					box.on ();
					betweenNum (74, 75);
					box.on ();
					betweenNum (80, 81);
					box.on ();
					break;
				case 87:
					
					boxObj = ar_boxes[45];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[51];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[57];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[63];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[69];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[75];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[81];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					// Cases that light only fixed tiles set position by hand, since no betweenNum
					// moved it.
					position = 81;
					break;
			}	
					
			//2
			}else if (position == 40) {
			switch (part2Pos) {
				case 83:
					
					betweenNum (45, 46);
					box.on ();
					betweenNum (50, 52);
					box.on ();
					betweenNum (56, 58);
					box.on ();
					betweenNum (61, 63);
					box.on ();
					betweenNum (67, 68);
					box.on ();
					betweenNum (72, 73);
					box.on ();
					boxObj = ar_boxes[78];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position = 78;
					break;
				case 84:
					
					betweenNum (45, 46);
					box.on ();
					betweenNum (50, 52);
					box.on ();
					betweenNum (56, 58);
					box.on ();
					betweenNum (61, 64);
					box.on ();
					betweenNum (67, 69);
					box.on ();
					betweenNum (72, 74);
					box.on ();
					betweenNum (78, 79);
					box.on ();
					break;
				case 85:
					
					betweenNum (45, 46);
					box.on ();
					betweenNum (50, 52);
					box.on ();
					betweenNum (56, 58);
					box.on ();
					betweenNum (61, 64);
					box.on ();
					betweenNum (67, 70);
					box.on ();
					betweenNum (73, 75);
					box.on ();
					betweenNum (79, 80);
					box.on ();
					break;
				case 86:
					
					betweenNum (45, 46);
					box.on ();
					betweenNum (50, 52);
					box.on ();
					betweenNum (56, 58);
					box.on ();
					betweenNum (62, 64);
					box.on ();
					betweenNum (68, 70);
					box.on ();
					betweenNum (74, 76);
					box.on ();
					betweenNum (80, 81);
					box.on ();
					break;
				case 87:
					
					betweenNum (45, 46);
					box.on ();
					betweenNum (51, 52);
					box.on ();
					betweenNum (57, 58);
					box.on ();
					betweenNum (63, 64);
					box.on ();
					betweenNum (69, 70);
					box.on ();
					betweenNum (75, 76);
					box.on ();
					boxObj = ar_boxes[81];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position = 81;
					break;
			}	

			//3
			}else if (position == 41) {
			switch (part2Pos) {
				case 83:
					
					betweenNum (46, 47);
					box.on ();
					betweenNum (51, 53);
					box.on ();
					betweenNum (56, 58);
					box.on ();
					betweenNum (61, 63);
					box.on ();
					betweenNum (67, 68);
					box.on ();
					betweenNum (72, 73);
					box.on ();
					boxObj = ar_boxes[78];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position=78;
					break;
				case 84:
					
					betweenNum (46, 47);
					box.on ();
					betweenNum (51, 53);
					box.on ();
					betweenNum (56, 59);
					box.on ();
					betweenNum (61, 64);
					box.on ();
					betweenNum (67, 69);
					box.on ();
					betweenNum (72, 74);
					box.on ();
					betweenNum (78, 79);
					box.on ();
					break;
				case 85:
					
					betweenNum (46, 47);
					box.on ();
					betweenNum (51, 53);
					box.on ();
					betweenNum (56, 59);
					box.on ();
					betweenNum (61, 65);
					box.on ();
					betweenNum (67, 70);
					box.on ();
					betweenNum (73, 75);
					box.on ();
					betweenNum (79, 80);
					box.on ();
					break;
				case 86:
					
					betweenNum (46, 47);
					box.on ();
					betweenNum (51, 53);
					box.on ();
					betweenNum (56, 59);
					box.on ();
					betweenNum (62, 65);
					box.on ();
					betweenNum (68, 70);
					box.on ();
					betweenNum (74, 76);
					box.on ();
					betweenNum (80, 81);
					box.on ();
					break;
				case 87:
					
					betweenNum (46, 47);
					box.on ();
					betweenNum (51, 53);
					box.on ();
					betweenNum (56, 59);
					box.on ();
					betweenNum (62, 65);
					box.on ();
					betweenNum (68, 70);
					box.on ();
					betweenNum (74, 76);
					box.on ();
					betweenNum (80, 81);
					box.on ();
					break;
			}	

			//4
			}else if (position == 42) {
			switch (part2Pos) {
				case 83:
					
					betweenNum (47, 48);
					box.on ();
					betweenNum (52, 53);
					box.on ();
					betweenNum (57, 58);
					box.on ();
					betweenNum (62, 63);
					box.on ();
					betweenNum (67, 68);
					box.on ();
					betweenNum (72, 73);
					box.on ();
					boxObj = ar_boxes[78];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position = 78;
					break;
				case 84:
					
					betweenNum (47, 48);
					box.on ();
					betweenNum (52, 54);
					box.on ();
					betweenNum (57, 59);
					box.on ();
					betweenNum (62, 64);
					box.on ();
					betweenNum (67, 69);
					box.on ();
					betweenNum (72, 74);
					box.on ();
					betweenNum (78, 79);
					box.on ();
					break;
				case 85:
					
					betweenNum (47, 48);
					box.on ();
					betweenNum (52, 54);
					box.on ();
					betweenNum (57, 59);
					box.on ();
					betweenNum (62, 65);
					box.on ();
					betweenNum (67, 70);
					box.on ();
					betweenNum (73, 75);
					box.on ();
					betweenNum (79,  80);
					box.on ();
					break;
				case 86:
					
					betweenNum (47, 48);
					box.on ();
					betweenNum (52, 54);
					box.on ();
					betweenNum (57, 59);
					box.on ();
					betweenNum (62, 65);
					box.on ();
					betweenNum (68, 70);
					box.on ();
					betweenNum (74, 76);
					box.on ();
					betweenNum (80, 81);
					box.on ();
					break;
				case 87:
					
					betweenNum (47, 48);
					box.on ();
					betweenNum (52, 54);
					box.on ();
					betweenNum (57, 59);
					box.on ();
					betweenNum (63, 65);
					box.on ();
					betweenNum (69, 70);
					box.on ();
					betweenNum (75, 76);
					box.on ();
					boxObj = ar_boxes[81];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position = 81;
					break;
			}	

			//5
			}else if (position == 43) {
			switch (part2Pos) {
				case 83:
					
					boxObj = ar_boxes[48];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[53];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[58];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[63];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[68];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[73];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[78];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position = 78;
					break;
				case 84:
					
					boxObj = ar_boxes[48];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position=48;
					betweenNum (53, 54);
					box.on ();
					betweenNum (58, 59);
					box.on ();
					betweenNum (63, 64);
					box.on ();
					betweenNum (68, 69);
					box.on ();
					betweenNum (73, 74);
					box.on ();
					betweenNum (78, 79);
					box.on ();
					break;
				case 85:
					
					boxObj = ar_boxes[48];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position=48;
					betweenNum (53, 54);
					box.on ();
					betweenNum (58, 59);
					box.on ();
					betweenNum (63, 65);
					box.on ();
					betweenNum (68, 70);
					box.on ();
					betweenNum (73, 75);
					box.on ();
					betweenNum (79, 80);
					box.on ();
					break;
				case 86:
					
					boxObj = ar_boxes[48];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position=48;
					betweenNum (53, 54);
					box.on ();
					betweenNum (58, 59);
					box.on ();
					betweenNum (63, 65);
					box.on ();
					betweenNum (68, 70);
					box.on ();
					betweenNum (74, 76);
					box.on ();
					betweenNum (80, 81);
					box.on ();
					break;
				case 87:
					
					boxObj = ar_boxes[48];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position=48;
					betweenNum (53, 54);
					box.on ();
					betweenNum (58, 59);
					box.on ();
					betweenNum (63, 65);
					box.on ();
					betweenNum (68, 70);
					box.on ();
					betweenNum (75, 76);
					box.on ();
					boxObj = ar_boxes[81];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position = 81;
					break;
			}	
		}
		}else if (_state != 1){
			//1
			if (position == 133) {
				switch (part1Pos) {
				case 1:
					
					betweenNum (138, 139);
					box.on ();
					betweenNum (144, 145);
					box.on ();
					betweenNum (149, 151);
					box.on ();
					betweenNum (155, 156);
					box.on ();
					betweenNum (160, 161);
					box.on ();
					break;
				case 2:
					
					betweenNum (138, 139);
					box.on ();
					betweenNum (144, 145);
					box.on ();
					betweenNum (149, 151);
					box.on ();
					betweenNum (155, 157);
					box.on ();
					betweenNum (161, 162);
					box.on ();
					break;
				case 3:
					
					betweenNum (138, 139);
					box.on ();
					betweenNum (144, 145);
					box.on ();
					betweenNum (150, 151);
					box.on ();
					betweenNum (156, 157);
					box.on ();
					betweenNum (162, 163);
					box.on ();
					break;
				case 4:
					
					boxObj = ar_boxes[139];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[145];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[151];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[157];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[163];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position = 163;
					break;
				}	

				//2
			} else if (position == 134) {
				switch (part1Pos) {
				case 1:
					
					betweenNum (139, 140);
					box.on ();
					betweenNum (144, 146);
					box.on ();
					betweenNum (149, 151);
					box.on ();
					betweenNum (155, 156);
					box.on ();
					betweenNum (160, 161);
					box.on ();
					break;
				case 2:
					
					betweenNum (139, 140);
					box.on ();
					betweenNum (144, 146);
					box.on ();
					betweenNum (149, 152);
					box.on ();
					betweenNum (155, 157);
					box.on ();
					betweenNum (161, 162);
					box.on ();
					break;
				case 3:
					
					betweenNum (139, 140);
					box.on ();
					betweenNum (144, 146);
					box.on ();
					betweenNum (150, 152);
					box.on ();
					betweenNum (156, 158);
					box.on ();
					betweenNum (162, 163);
					box.on ();
					break;
				case 4:
					
					betweenNum (139, 140);
					box.on ();
					betweenNum (145, 146);
					box.on ();
					betweenNum (151, 152);
					box.on ();
					betweenNum (157, 158);
					box.on ();
					betweenNum (163, 164);
					box.on ();
					break;
				}	

				//3
			} else if (position == 135) {
				switch (part1Pos) {
				case 1:
					
					betweenNum (140, 141);
					box.on ();
					betweenNum (145, 146);
					box.on ();
					betweenNum (150, 151);
					box.on ();
					betweenNum (155, 156);
					box.on ();
					betweenNum (160, 161);
					box.on ();
					break;
				case 2:
					
					betweenNum (140, 141);
					box.on ();
					betweenNum (145, 147);
					box.on ();
					betweenNum (150, 152);
					box.on ();
					betweenNum (155, 157);
					box.on ();
					betweenNum (161, 162);
					box.on ();
					break;
				case 3:
					
					betweenNum (140, 141);
					box.on ();
					betweenNum (145, 147);
					box.on ();
					betweenNum (150, 153);
					box.on ();
					betweenNum (156, 158);
					box.on ();
					betweenNum (162, 163);
					box.on ();
					break;
				case 4:
					
					betweenNum (140, 141);
					box.on ();
					betweenNum (145, 147);
					box.on ();
					betweenNum (151, 153);
					box.on ();
					betweenNum (157, 158);
					box.on ();
					betweenNum (163, 164);
					box.on ();
					break;
				}	

				//4
			} else if (position == 136) {
				switch (part1Pos) {
				case 1:
					
					boxObj = ar_boxes[141];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[146];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[151];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[156];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					boxObj = ar_boxes[161];
					box = boxObj.GetComponent<Box> ();
					box.on ();
					position = 161;
					break;
				case 2:
					
					betweenNum (141, 142);
					box.on ();
					betweenNum (146, 147);
					box.on ();
					betweenNum (151, 152);
					box.on ();
					betweenNum (156, 157);
					box.on ();
					betweenNum (161, 162);
					box.on ();
					break;
				case 3:
					
					betweenNum (141, 142);
					box.on ();
					betweenNum (146, 148);
					box.on ();
					betweenNum (151, 153);
					box.on ();
					betweenNum (156, 158);
					box.on ();
					betweenNum (162, 163);
					box.on ();
					break;
				case 4:
					
					betweenNum (141, 142);
					box.on ();
					betweenNum (146, 147);
					box.on ();
					betweenNum (151, 153);
					box.on ();
					betweenNum (157, 158);
					box.on ();
					betweenNum (163, 164);
					box.on ();
					break;
				}	
			}
		} 
	}

	/// <summary>
	/// Moves position through madeN and loads box with the tile there, so the caller's next
	/// box.on() lights it.
	/// </summary>
	private	void betweenNum(uint _a, uint _b){
		madeN (_a, _b);
		GameObject tmpObj = ar_boxes [(int)position];
		box = tmpObj.GetComponent<Box> ();
	}

	/// <summary>
	/// Draws a tile in [_a, _b] (float overload, so _b only on an exact maximum) and keeps it only
	/// if it lies 5 or 6 past position; otherwise it recurses and draws again. The range must
	/// contain position+5 or position+6 for the recursion to end. For example, from 45 with (50,
	/// 51), 50 gives -5 and is taken.
	/// </summary>
	private	void madeN(uint _a, uint _b){
		uint pos = 0;
		pos  = (uint)UnityEngine.Random.Range (_a, _b);
		// The uint difference wraps when pos exceeds position, and the int cast turns it back into
		// the negative gap; for example, 45 - 50 gives -5.
		int ra = (int)(position - pos);
		if (ra == -6 || ra == -5) {
			position = pos;
		} else {
			madeN (_a, _b);
		}
	}

	/// <summary>
	/// Adds 5 or 6 to position. If position - 6 is a multiple of 11 (6, 17, 28, the first tile of a
	/// row of five), it always adds 6. Otherwise, if box's name minus 10 is a multiple of 11 (10,
	/// 21, 32), it always adds 5. Any other tile gets 5 or 6 with equal odds from the int Range(0,
	/// 2).
	/// </summary>
	private	void getRandomPos(){

		uint tmp;

		float tmpFloat = (float)position - 6;

		tmpFloat /= 11;
		if (tmpFloat % 1 == 0) {
			position += 6;
		} else {

			// Tests box.name rather than position; callers load box with the tile at position just
			// before, so both refer to the same tile.
			tmpFloat = (float)uint.Parse(box.name) - 10;
			tmpFloat /= 11;
			if (tmpFloat % 1 == 0) {
				position += 5;
			} else {
				tmp = (uint)UnityEngine.Random.Range (0, 2);
				if (tmp == 0) {
					position += 5;
				} else if (tmp == 1) {
					position += 6;
				}
			}
		}

	}

	/// <summary>
	/// Calls free on every tile of one block; any _Part other than 1 selects Part2.
	/// </summary>
	private void freePart(uint _Part){
		int i;
		List<GameObject> ar_tmp;

		if (_Part == 1) {
			ar_tmp = ar_boxesPart1;
		} else {
			ar_tmp = ar_boxesPart2;
		}

		tmpInt = ar_tmp.Count;
		for (i = 0; i < tmpInt; i++) {

			GameObject tmpObj;
			Box tmpBox;
			tmpObj = ar_tmp[i];
			tmpBox=tmpObj.GetComponent<Box> ();
			tmpBox.free ();
		}
	}

	/// <summary>
	/// Places Part1 step2 past Part2 along z, taking Part2's x and y, then relights it. Its new
	/// route's tail is chosen by part2Pos, so a Part2 route must already have been made.
	/// </summary>
	public void moveUpPart1(){

		uint rnd;
		uint trap = 5;

		tmpVector3a = part1.transform.position;
		tmpVector3b = part2.transform.position;
		tmpVector3b.z += step2;
		part1.transform.position = tmpVector3b;

	
		debCamSc.MoveOn1 ();


		// Freeing comes before any new tile is lit, so the routes below start from a freed block.
		freePart (1);
		// Part1 routes start from the tiles picked from 1 upward. A result of 1 adds a second
		// branch from the same start, and 2 adds two with 10 traps.
		makeMap (0, 1, 4, 1);

		// Int overload, so rnd is 0, 1 or 2 with equal odds.
		rnd= (uint)UnityEngine.Random.Range (0, 3);
		if (rnd == 1) {
			makeMap (1, 1, 4, 1);
		} else if (rnd == 2) {
			trap = 10;
			makeMap (1, 1, 4, 1);
			makeMap (1, 1, 4, 1);
		}
		trapOn(trap,1);



	}

	/// <summary>
	/// Mirror of moveUpPart1. With Part1 at z 0, Part2 goes to 11.312, putting its first row at
	/// 10.605, one half step above Part1's top row at 9.898. Its routes start at 83..85, or 86 on
	/// an exact draw, and end toward part1Pos.
	/// </summary>
	public void moveUpPart2(){

		uint rnd;
		uint trap = 5;

		tmpVector3a = part1.transform.position;
		tmpVector3b = part2.transform.position;
		tmpVector3a.z += step;
		part2.transform.position = tmpVector3a;


		debCamSc.MoveOn2 ();

		freePart (2);
		makeMap (0, 83, 86, 0);

		// One, two or three routes from the same start, with the three-route case getting 10
		// traps.
		rnd= (uint)UnityEngine.Random.Range (0, 3);
		if (rnd == 1) {
			makeMap (1, 83, 86, 0);
		} else if (rnd == 2) {
			trap = 10;
			makeMap (1, 83, 86, 0);
			makeMap (1, 83, 86, 0);
		}
		trapOn(trap,2);


	}

	/// <summary>
	/// Picks random tiles in one block and keeps only those whose getBoxStat returns true; rejected
	/// picks draw again until _trap have passed. The int Range(0, Count - 1) excludes its maximum,
	/// so indices run 0..Count-2 and the block's last list entry is never picked.
	/// </summary>
	private void trapOn(uint _trap, uint _Part){
		List<GameObject> ar_tmp;

		if (_Part == 1) {
			ar_tmp = ar_boxesPart1;
		} else {
			ar_tmp = ar_boxesPart2;
		}


		GameObject tmpObj;
		Box tmpBox;
		uint i = 0;
		uint r = 0;
		while (i < _trap) {
			r = (uint)UnityEngine.Random.Range (0, ar_tmp.Count-1);
			tmpObj = ar_tmp [(int)r];
			tmpBox = tmpObj.GetComponent<Box> ();
			if (tmpBox.getBoxStat ()) {
				tmpBox.trapOn ();
				i++;
			}
		}
	}

	/// <summary>
	/// Instantiates 15 rows of boxObj, alternating between 6 and 5 tiles and offset by half a tile.
	/// Tiles are named downward from nextName. Part1 starts with a row of 6, giving 83 tiles named
	/// 82..0. Part2 starts with a row of 5, giving 82 tiles named 164..83.
	/// </summary>
	private void addPart(uint _part){

		//required variables
		int row =-2;
		uint tile=0;
		uint rowsOfSix=0;
		float z=0;
		bool sixTiles;// this row has 6 tiles
		int nextName=0;
		float x = 0;
		int nameStep = -1;
		List<GameObject> ar_part;
		GameObject tmpObj;
		Box tmpBox;


		// Names count down from nextName in creation order; madeGame later reverses the list so
		// they ascend.
		if (_part == 1) {
			nextName = 82;
			part1 = new GameObject ("Part1");
			tmpTrans = part1.transform;
			ar_part = ar_boxesPart1;
			sixTiles = true;
		} else {
			nextName = 164;
			part2 = new GameObject ("Part2");
			tmpTrans = part2.transform;
			ar_part = ar_boxesPart2;
			sixTiles = false;
			// Part2 opens with a row of five, so it starts half a tile in on x and half a tile
			// back on z. Its first row of six then lands on z 0, as Part1's first row does.
			x = -halfSize;
			z = -halfSize;
		}
 
		// Every tile copies the prefab's rotation.
		tmpRotation = boxObj.transform.rotation;
		// row runs from -2 to 12, giving 15 rows; its value serves only as the loop count.
		for (; row < 13; row++) {
			if (sixTiles) {
				tile = 0;
				// z advances by size every two rows. The z += halfSize after each row puts the
				// rows of 5 halfway between.
				z = size * rowsOfSix;
				for (tile = 0; tile < 6; tile++) {
					tmpVector3a = new Vector3 (x, -1,z);
					tmpObj = (GameObject)Instantiate (boxObj, tmpVector3a, tmpRotation);
					// Parented to the block so that moving part1 or part2 carries every tile.
					tmpObj.transform.parent = tmpTrans;
					tmpObj.name = nextName.ToString();
					ar_part.Add (tmpObj);

					tmpBox = tmpObj.GetComponent<Box> ();
					// Hands each tile a reference back to this manager.
					tmpBox.setMap (this);

					nextName+=nameStep;
					// Tiles step size apart toward negative x, so a row of six spans x 0 to -7.07.
					x -= size;
				}
				rowsOfSix++;
				// The following row of five starts half a tile in, between this row's first two
				// tiles.
				x = -halfSize;
			} else {

				tile = 0;
				for (tile = 0; tile < 5; tile++) {

					tmpVector3a = new Vector3 (x, -1, z);
					tmpObj = (GameObject)Instantiate (boxObj, tmpVector3a, tmpRotation);
					tmpObj.transform.parent = tmpTrans;
					tmpObj.name = nextName.ToString();
					ar_part.Add (tmpObj);

					tmpBox = tmpObj.GetComponent<Box> ();
					tmpBox.setMap (this);

					nextName+=nameStep;
					x -= size;
				}
				// The following row of six starts back at x 0.
				x = 0;

			}
			z += halfSize;
			sixTiles = !sixTiles;
		}

		// Part2's first row at local z -0.707 moves to 10.605, one half step past Part1's last row
		// at 9.898 (size times 7).
		if (_part == 2) {
			tmpVector3a = part2.transform.position;
			tmpVector3a.z += step;
			part2.transform.position = tmpVector3a;
		} else {
		}

	}

}
