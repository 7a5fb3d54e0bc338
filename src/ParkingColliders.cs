/*
 * Parking trigger that counts the player's entries and exits in the static
 * GameConstants.parkingCount, which every instance shares. While the total is exactly 4 the sprite
 * turns green and the level is marked complete; otherwise the sprite is white.
 */
using UnityEngine;

public class ParkingColliders : MonoBehaviour {

	bool stopUpdate;
	public GameObject parkingSprite;
	public SpriteRenderer parking;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < GameObject.FindGameObjectsWithTag ("Player").Length; i++) {
			Debug.Log ("Tag Name is: "+GameObject.FindGameObjectsWithTag ("Player")[i].name);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		Debug.Log ("parkingCount: "+GameConstants.parkingCount);
		if (!stopUpdate) {
			if (GameConstants.parkingCount == 4) {
		
					Debug.Log ("parkingCount 4 true");
					parking.color = Color.green;
					// The completion flag is not cleared here when the count drops again.
					GameConstants.isLevelComplete = true;
		
			} else {
				parking.color = Color.white;
			}
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player")
		{
			GameConstants.parkingCount++;
		}
	}

	void OnTriggerStay(Collider other){
		
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "Player")
		{
			GameConstants.parkingCount--;
		}
	}


}
