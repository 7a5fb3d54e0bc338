/*
 * Checkpoint and rule trigger whose behaviour depends on its own tag. End completes the level,
 * GameOver fails it, Timer waits two seconds and then reveals the next checkpoint, Middle
 * penalises crossing the centre line, Stop checks for stopping, and Yield judges the player's top
 * speed. Results reach the gameplay manager as pop-ups with a coin change, and shared
 * GameConstants flags let some rules fire only once. Penalties that end the game and level
 * completion both pass through the endCheck guard, so whichever comes first wins.
 */
using UnityEngine;

public class ObjectivePosition : MonoBehaviour {

	public GamePlayManager gpm;
	public GameObject nextDestination;
	bool startTimer;
	float timer;
	bool oneTimeCheck;
	bool endCheck;
	int checkToReset;
	bool stopCheck;
	/// <summary>
	/// Highest player speed seen inside a Yield trigger, starting from 2.
	/// </summary>
	float maxSpeed = 2;

	// Use this for initialization
	void Start () {
		// End and Timer checkpoints point the guide arrow at themselves when they start.
		if (this.gameObject.tag == "End" || this.gameObject.tag == "Timer") {
			gpm.arrow.gameObject.GetComponent<MyLookAt> ().target = this.gameObject.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		// The timer runs only while the player is inside. After 2 seconds showNextDestination
		// fires once, guarded by oneTimeCheck.
		if (startTimer) {

			timer += Time.deltaTime;
			Debug.Log ("1");
			if (timer >= 2) {
				Debug.Log ("2");
				if (!oneTimeCheck) {
				Debug.Log("3");
				showNextDestination ();
				oneTimeCheck = true;
				}
			}
		}
	}

	/// <summary>
	/// Activates the next checkpoint and hides this one, then shows the message for the active
	/// level. Levels 2 and 10 also set trafficStopCheck, which stops Stop triggers from penalising
	/// afterwards, and levels 5 to 8 also switch on their guide arrows.
	/// </summary>
	public void showNextDestination()
	{
        nextDestination.SetActive (true);
        this.gameObject.SetActive (false);
        if (GameConstants.activeLevel == 2)
        {
            gpm.showPopUp("Stop Sign Followed", "Coins Added", false, 300);
            GameConstants.trafficStopCheck = true;
        }
        if (GameConstants.activeLevel == 4)
        {
            gpm.showObjBox("Dont Take U-Turn Here! Goto the Next CheckPoint!");
        }

        if (GameConstants.activeLevel == 5)
        {
            gpm.showObjBox("There is Do Not Enter Sign, Drive Ahead and Look for Another Way!");
            gpm.lm.level5Arrows.SetActive(true);
        }

        if (GameConstants.activeLevel == 6)
        {
            gpm.showObjBox("There is No Parking Sign Here, Drive Ahead and Look for Another Spot to Park!");
            gpm.lm.level6Arrows.SetActive(true);
        }

        if (GameConstants.activeLevel == 7)
        {
            gpm.showObjBox("There is No Straight Way Sign Here! Look for Another Way to Destination!");
            gpm.lm.level7Arrows.SetActive(true);
        }

        if (GameConstants.activeLevel == 8)
        {
            gpm.showObjBox("The Road Appears to be Blocked due to Work, Find Another Way to Destination!");
            gpm.lm.level8Arrows.SetActive(true);
        }

        if (GameConstants.activeLevel == 9)
        {
            gpm.showObjBox("There is A Bus Stop Sign Here, Park Some Where Else Near Here!");
        }

        if (GameConstants.activeLevel == 10)
        {
            gpm.showPopUp("Stop Sign Followed", "Coins Added", false, 300);
            GameConstants.trafficStopCheck = true;
        }
    }

    public void OnTriggerStay(Collider other)
    {
		if (this.gameObject.tag == "Yield") {
			// Reads the player's speed whichever collider is inside and keeps the largest value.
			float speed = gpm.player.GetComponent<RCCCarControllerV2>().speed;
			if (speed > maxSpeed) {
				maxSpeed = speed;

			}
		}
	}

    public void OnTriggerEnter(Collider other)
    {
        Debug.Log("other is: " + other.gameObject.tag);
        if (this.gameObject.tag == "End" && other.gameObject.tag == "Player")
        {
			Invoke ("Complete", 1);
        }

        if (this.gameObject.tag == "Timer" && other.gameObject.tag == "Player")
        {
            startTimer = true;
        }

        // middleLaneCheck is global, so only one Middle crossing is penalised until gpm.resetCheck
        // runs with code 4 sixty seconds later.
        if (this.gameObject.tag == "Middle" && other.gameObject.tag == "Player" && !GameConstants.middleLaneCheck)
        {
            MiddleLaneCrossed();
            GameConstants.middleLaneCheck = true;
            Invoke("resetCheck", 60);
			// resetCheck reads checkToReset when it fires, not when it was scheduled, so a later
			// assignment changes which code is sent.
			checkToReset = 4;
        }

        if (this.gameObject.tag == "GameOver" && other.gameObject.tag == "Player")
        {
            Invoke("GameOver", 1);
        }

        if (this.gameObject.tag == "Stop")
        {
            Debug.Log("stopCheck: " + GameConstants.trafficStopCheck);
            // stopCheck blocks repeat hits on this trigger for 60 seconds. The penalty applies
            // only if trafficStopCheck has not been set.
            if (other.gameObject.tag == "Player" && !stopCheck)
            {
                if (!GameConstants.trafficStopCheck)
                {
                    stopSignCheck();
					checkToReset =5;
                }
                stopCheck = true;
                Invoke("resetStopCheck", 60);
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (this.gameObject.tag == "Timer" && other.gameObject.tag == "Player")
        {
            startTimer = false;
            timer = 0f;
        }
	if (this.gameObject.tag == "Yield") {
	
		// Only the first Yield exit is scored, because yieldCheck is global. A top speed under 25
		// earns 300 coins; 25 or more costs 100 and ends the game one second later.
		if (!GameConstants.yieldCheck) {
			if(maxSpeed<25){
			gpm.showPopUp ("Yield Sign Followed!", "Coins Added", false, 300);
		}else{
			gpm.showPopUp ("Yield Sign Not Followed!", "Coins Deducted", true, -100);
					Invoke("GameOver", 1);
		}
		GameConstants.yieldCheck = true;
		}	
		Debug.Log(" maxSpeed: "+ maxSpeed);
	}

	}

	public void rightTurnTaken(bool val)
	{
		if (val) {
			gpm.showPopUp ("Right Indicator Followed", "Coins Added", false, 300);
		} else {
			gpm.showPopUp ("Right Indicator Not Followed", "Coins Deducted", true, -100);
		}
	}

	public void leftTurnTaken(bool val)
	{
		if (val) {
			gpm.showPopUp ("Left Indicator Followed", "Coins Added", false, 300);
		} else {
			gpm.showPopUp ("Left Indicator Not Followed", "Coins Deducted", true, -100);
		}
	}

    public void resetStopCheck()
    {
        stopCheck = false;
    }

    public void stopSignCheck()
    {
        gpm.showPopUp("Stop Sign Not Followed!", "Coins Deducted", true, -100);
        // If the right indicator flag is set, a reward pop-up follows two seconds after the
        // penalty.
        if(GameConstants.rightIndicatorCheck)
        {
            Invoke("rightSignalFollowed", 2);
        }
    }

    public void rightSignalFollowed()
    {
        gpm.showPopUp("Right Indicator Followed", "Coins Added", false, 300);
        Invoke("resetCheck", 60);
		checkToReset = 2;
    }

	public void resetCheck()
	{
		gpm.resetCheck(checkToReset);
	}

    public void MiddleLaneCrossed()
    {
        gpm.showPopUp("You Crossed the Yellow Middle Lane", "Coins Deducted", true, -100);
        Invoke("GameOver", 1.5f);
    }

    /// <summary>
    /// endCheck makes GameOver and Complete single-shot on this object, and once either has run the
    /// other does nothing.
    /// </summary>
    public void GameOver()
    {
        if (!endCheck)
        {
            endCheck = true;
            gpm.GameOver();
        }
    }

    public void Complete()
    {
        if (!endCheck)
        {
            endCheck = true;
            gpm.LevelComplete();
        }
    } 

	public void destroyCar()
	{
		this.gameObject.SetActive (false);
	}
}
