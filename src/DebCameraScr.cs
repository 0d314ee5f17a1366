/*
 * Works as a trigger zone: while it is working, it calls drop() on the first active box named 0–4
 * and on the first named 83–87. After that it ignores each group until on() or a MoveOn call
 * resets that group's flag. Its own name switches between DebCamera and none, and Box checks that
 * name.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class DebCameraScr : MonoBehaviour {

	private GameObject	map;
	private	MapManagerScr	mapSc;

	private	bool		partMove1    = true;
	private	bool		partMove2    = true;
	private	bool		work		 = true;
	
	void OnTriggerEnter(Collider other) {
		if ( work ){
			// Every collider that enters must have a numeric name, or uint.Parse throws.
			if( uint.Parse(other.name) < 5 && partMove1 ){
				Box tmpBox 		= other.GetComponent<Box>();			
				if(tmpBox.getBoxStat() && partMove1){
					partMove1   = false;
					tmpBox.drop();
				}
			}else if( uint.Parse(other.name) > 82 && uint.Parse(other.name) < 88 && partMove2 ){
				Box tmpBox 		= other.GetComponent<Box>();			
				if(tmpBox.getBoxStat() && partMove2){
					partMove2 = false;
					tmpBox.drop();
				}
			}
		}
	}

	public void on (){
		work = true;
		partMove1 = true;
		partMove2 = true;
		name = "DebCamera";
	}

	public void off (){
		name = "none";
		work = false;
		partMove1 = false;
		partMove2 = false;
	}

	public void MoveOn1 (){
		partMove2 = true;
		on();
	}

	public void MoveOn2 () {
		partMove1 = true;
		on();
	}

	private void WaitAndMove1 (float waitTime) {
		if ( work ) StartCoroutine( MoveUpPart1After(waitTime) );
	}
	
	/// <summary>
	/// Needs setMap first, since it calls mapSc after the wait.
	/// </summary>
	private IEnumerator MoveUpPart1After(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		mapSc.moveUpPart1();
	}

	private void WaitAndMove2 (float waitTime) {
		if ( work ) StartCoroutine( MoveUpPart2After(waitTime) );
	}
	
	private IEnumerator MoveUpPart2After(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		mapSc.moveUpPart2();
	}

	public void setMap (MapManagerScr _map){
		mapSc = _map;
	}
}
