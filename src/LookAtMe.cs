using UnityEngine;

/// <summary>
/// Points the guide arrow at this object once at start. gpm.arrow must carry a MyLookAt.
/// </summary>
public class LookAtMe : MonoBehaviour {

    public GamePlayManager gpm;

	// Use this for initialization
	void Start () {
        gpm.arrow.gameObject.GetComponent<MyLookAt>().target = this.gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
