using UnityEngine;

public class RotateObject : MonoBehaviour {

	public float turnSpeed = 50;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scaled by deltaTime, so 50 degrees per second gives one full turn every 7.2 s at any
		// frame rate.
		transform.Rotate (Vector3.up,turnSpeed*Time.deltaTime);
	}
}
