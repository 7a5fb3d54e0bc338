/*
 * Places the player at the start of the level named by GameConstants.activeLevel when the gameplay
 * scene starts. Start calls loadLevel, which switches on the matching level root and copies
 * position and rotation from the matching starting point onto the gpm player. The arrow objects
 * for levels five to nine are held here so that ObjectivePosition can reach them through the
 * gameplay manager and switch some of them on.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

    public GamePlayManager gpm;
    /// <summary>
    /// Level roots, indexed by level number minus one. loadLevel only switches one of them on and
    /// turns none off.
    /// </summary>
    public GameObject[] levels;
    /// <summary>
    /// Spawn markers, paired by index with levels.
    /// </summary>
    public GameObject[] startingPoints;
    public GameObject level5Arrows;
    public GameObject level6Arrows;
    public GameObject level7Arrows;
    public GameObject level8Arrows;
    public GameObject level9Arrows;



	// Use this for initialization
	void Awake () {
	}
	
    void Start()
    {
        loadLevel();
    }

    public void loadLevel()
    {
        // Level n uses index n-1 in both arrays, so level 3 enables levels[2] and moves the player
        // to startingPoints[2]. Any value outside 1 to 10 falls to default, which changes nothing
        // and leaves the player where the scene placed it.
        switch(GameConstants.activeLevel)
        {
            // Only level 1 also turns off traffic cars 2 and 3, so gpm.trafficCars must hold at
            // least four entries.
            case 1:
            levels[0].SetActive(true);
            gpm.trafficCars[2].SetActive(false);
            gpm.trafficCars[3].SetActive(false);
            // Position and rotation are copied separately so the player also faces the way the
            // marker faces.
            gpm.player.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.player.transform.rotation = startingPoints[0].gameObject.transform.rotation;
            break;

            case 2:
            levels[1].SetActive(true);
            gpm.player.transform.position = startingPoints[1].gameObject.transform.position;
            gpm.player.transform.rotation = startingPoints[1].gameObject.transform.rotation;
            break;

            case 3:
            levels[2].SetActive(true);
            gpm.player.transform.position = startingPoints[2].gameObject.transform.position;
            gpm.player.transform.rotation = startingPoints[2].gameObject.transform.rotation;
            break;

            case 4:
            levels[3].SetActive(true);
            gpm.player.transform.position = startingPoints[3].gameObject.transform.position;
            gpm.player.transform.rotation = startingPoints[3].gameObject.transform.rotation;
            break;

            case 5:
            levels[4].SetActive(true);
            gpm.player.transform.position = startingPoints[4].gameObject.transform.position;
            gpm.player.transform.rotation = startingPoints[4].gameObject.transform.rotation;
            break;

            case 6:
            levels[5].SetActive(true);
            gpm.player.transform.position = startingPoints[5].gameObject.transform.position;
            gpm.player.transform.rotation = startingPoints[5].gameObject.transform.rotation;
            break;

            case 7:
            levels[6].SetActive(true);
            gpm.player.transform.position = startingPoints[6].gameObject.transform.position;
            gpm.player.transform.rotation = startingPoints[6].gameObject.transform.rotation;
            break;

            case 8:
            levels[7].SetActive(true);
            gpm.player.transform.position = startingPoints[7].gameObject.transform.position;
            gpm.player.transform.rotation = startingPoints[7].gameObject.transform.rotation;
            break;

            case 9:
            levels[8].SetActive(true);
            gpm.player.transform.position = startingPoints[8].gameObject.transform.position;
            gpm.player.transform.rotation = startingPoints[8].gameObject.transform.rotation;
            break;

            case 10:
            levels[9].SetActive(true);
            gpm.player.transform.position = startingPoints[9].gameObject.transform.position;
            gpm.player.transform.rotation = startingPoints[9].gameObject.transform.rotation;
            break;

            default:
            break;

        }
    }


	// Update is called once per frame
	void Update () {
	
	}
}
