/*
 * Shows one main-scene door, chosen by the furthest completed level and checking level 3 first;
 * mainDoors needs at least four entries, with index 0 used when no level is complete.
 */
using UnityEngine;

public class DoorHandler : MonoBehaviour {

    [SerializeField]
    private GameObject[] mainDoors;

    // Start is called before the first frame update
    void Start() {
        if (PlayerHandler.level3Complete) {
            mainDoors[3].SetActive(true);
        } else if (PlayerHandler.level2Complete) {
            mainDoors[2].SetActive(true);
        } else if (PlayerHandler.level1Complete) {
            mainDoors[1].SetActive(true);
        } else {
            mainDoors[0].SetActive(true);
        }
    }
}
