/*
 * Shows the traffic-rule tip for GameConstants.activeLevel when the scene starts, then hides the
 * dialog after 4.5 seconds. Some levels also hide the GamePlayManager's arrow.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogScript : MonoBehaviour {

	public Text dialogText;
	public GamePlayManager gpm;

	// Use this for initialization
	void Start () {
		// A level outside 1 to 10 matches no case and keeps the Text's existing content, but the
		// hide timer is still scheduled.
		switch (GameConstants.activeLevel) {
		case 1:
			dialogText.text = "Solid Double Yellow Line Shows the Centre of a two Way Road, Passing by Traffic in Either Direction is Not Allowed!";
			break;
		case 2:
			dialogText.text = "The Car Must Come to A Complete Stop When You See the STOP Sign!";
			break;
		case 3:
			dialogText.text = "The Car Must Slow Down and Let Other Cars Pass When You see the Yield Sign!";
			break;
		case 4:
			// Levels 4, 6 and 7 also switch off the GamePlayManager's arrow.
			gpm.arrow.gameObject.SetActive (false);
			dialogText.text = "Dont Take A U Turn When You See the No U Turn Sign!";
			break;
		case 5:
			dialogText.text = "Don't Take A Left Turn When You See Dont Take Left Turn Sign!";
			break;
		case 6:
			gpm.arrow.gameObject.SetActive (false);
			dialogText.text = "Dont Park or Stop At Locations Where No Parking Sign is Installed!";
			break;
		case 7:
			gpm.arrow.gameObject.SetActive (false);
			dialogText.text = "Dont Go Straight When You See the Dont Go Straight Sign!";
			break;
		case 8:
			dialogText.text = "THe Men at Work Sign Indicates a Blocked Road!";
			break;
		case 9:
			dialogText.text = "Never Park Your Car Near Bus Stop Sign!";
			break;
		case 10:
			dialogText.text = "Lets See How Much Do You Remember! Pass This Driving Test!";
			break;
		}
		// Invoke counts scaled time, so this countdown stalls while Time.timeScale is 0.
		Invoke ("scaleDown", 4.5f);
	}
	public void scaleDown(){
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Same effect as scaleDown, so a button can close the dialog before the timer does.
	/// </summary>
	public void hideDialog(){
		gameObject.SetActive (false);
	}
}
