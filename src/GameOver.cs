/*
 * Fails the level when the Player hits this object: the crash sound plays on every hit, but
 * GameOver runs only once, 1.5 seconds after the first hit.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	public GamePlayManager gpm;
	bool failCheck;
	// Use this for initialization
	void Start () {
	
	}
	
	public void OnCollisionEnter(Collision other){
		Debug.Log ("other is: " + other.gameObject.tag);
		if (other.gameObject.tag == "Player") {

			gpm.crashSound.Play ();

			if (!failCheck) {
				failCheck = true;
				Invoke ("LevelFail", 1.5f);
			}

		}
	}

	public void LevelFail(){
		gpm.GameOver ();
	}

}
