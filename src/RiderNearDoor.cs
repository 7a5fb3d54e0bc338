/*
 * Trigger component that compares its own tag with the tag of the collider entering it, pairing
 * RideOn with Client and RideOff with Client2. Both matched branches have empty bodies, so
 * entering changes no state.
 */
using UnityEngine;

public class RiderNearDoor : MonoBehaviour {

    public GamePlayManager gpm;
    public LevelManager lm;
    bool oneTimeCheck;
    bool ridersCheck;

	// Use this for initialization
	void Start () {
	
	}

    public void OnTriggerEnter(Collider other)
    {
        if(this.gameObject.tag == "RideOn" && other.gameObject.tag == "Client")
        {
        }

        if (this.gameObject.tag == "RideOff" && other.gameObject.tag == "Client2")
        {
        }

       
    }
}
