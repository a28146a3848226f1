/*
 * Hides the exit door at start. In the level 3 and level 4 scenes it shows the door on any physics
 * tick after that level's completion flag is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelHandler : MonoBehaviour {

	[SerializeField]
	private GameObject door;

	private bool isLevel3;
	private bool isLevel4;


	// Start is called before the first frame update
	void Start() {
		door.SetActive (false);
		if (SceneManager.GetActiveScene ().name == "TopLeftScene") {
			isLevel3 = true;
		} else if(SceneManager.GetActiveScene ().name == "BottomRightScene") {
			isLevel4 = true;
		}
	}

	void FixedUpdate() {
		if (isLevel3 && PlayerHandler.level3Complete) {
			door.SetActive (true);
		}

		if (isLevel4 && PlayerHandler.level4Complete) {
			door.SetActive (true);
		}
	}
}
