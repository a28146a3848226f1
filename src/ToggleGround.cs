/*
 * Keeps exactly one of two ground objects active, picking the first at random and swapping them
 * every 3 or 4 seconds; grounds needs at least two entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToggleGround : MonoBehaviour {

	[SerializeField]
	private GameObject[] grounds;

    private int startVal;
    private bool leftGroundActive = true;
    private bool rightGroundActive;
	// Use this for initialization
	void Start () {
        // The value is 0 or 1, and 0 starts with the right ground active.
        startVal = Random.Range(0, 2);
        if (startVal == 0) {
            leftGroundActive = false;
            rightGroundActive = true;
        } else {
            leftGroundActive = true;
            rightGroundActive = false;
        }
        

        grounds[0].SetActive(leftGroundActive);
        grounds[1].SetActive(rightGroundActive);

        StartCoroutine (ToggleSelf ());
	}

    IEnumerator ToggleSelf() {
        while (true) {
            yield return new WaitForSeconds(Random.Range(3, 5));
            // Both flags flip together, so they always stay opposite.
            leftGroundActive = !leftGroundActive;
            rightGroundActive = !rightGroundActive;

            grounds[0].SetActive(leftGroundActive);
            grounds[1].SetActive(rightGroundActive);
        }
    }
}
