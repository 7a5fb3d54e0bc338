using UnityEngine;

/// <summary>
/// Turns this object to face target every frame. The target is assigned by LookAtMe or
/// ObjectivePosition.
/// </summary>
public class MyLookAt : MonoBehaviour {

    public Transform target;


	// Update is called once per frame
	void Update () {

        transform.LookAt(target);        

	}
}
