using UnityEngine;

public class DemoCamera : MonoBehaviour {

	public GameObject rotatePivot;

	public float rotateSpeed = 1f;
	// Use this for initialization
	void Start () {
	
		// The camera is parented to the pivot so rotating the pivot orbits the camera around it.
		transform.SetParent (rotatePivot.transform);

	}
	
	// Update is called once per frame
	void Update () {
		
		rotatePivot.transform.Rotate (Vector3.up * rotateSpeed * Time.deltaTime);

	}
}
