/*
 * Counts down the number shown on this object's Text once a second, then shows the exit door and
 * disables the enemy spawner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level1Handler : MonoBehaviour {

    private string TimerStr;
    private int TimerInt;

    [SerializeField]
    private GameObject door;

    [SerializeField]
    private GameObject spawner;

    // Start is called before the first frame update
    void Start() {
        StartCoroutine(Countdown());
    }

    IEnumerator Countdown() {
        while(TimerStr != "0") {
            // The text is read back on each pass, so it must hold an integer; TimerStr starts
            // null, so the loop runs at least once.
            TimerInt = int.Parse(gameObject.GetComponent<Text>().text);
            yield return new WaitForSeconds(1);
            TimerInt -= 1;
            TimerStr = TimerInt.ToString();
            gameObject.GetComponent<Text>().text = TimerStr;
        }
        door.SetActive(true);
        spawner.SetActive(false);
    }

}
