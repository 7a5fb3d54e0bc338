/*
 * Flashes this object's Light endlessly: turnOn and turnOff each schedule the other half a second
 * later.
 */
using UnityEngine;

public class Blinking : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		turnOn();

	}
	
	public void turnOn(){
		gameObject.GetComponent<Light> ().enabled = true;

		Invoke ("turnOff", 0.5f);

	}
	public void turnOff(){
		gameObject.GetComponent<Light> ().enabled = false;
		Invoke ("turnOn", 0.5f);

	}

}
