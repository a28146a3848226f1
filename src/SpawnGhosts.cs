/*
 * Spawns a ghost after each random wait, shortening the waits as boss health falls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnGhosts : MonoBehaviour {

    [SerializeField]
    private GameObject ghost;

    int spawnMinSec;
    int spawnMaxSec;

    void Start() {
        spawnMinSec = 3;
        spawnMaxSec = 5;

        StartCoroutine(GhostSpawner());
    }

    IEnumerator GhostSpawner() {
        while (true) {

            // Only one branch runs per pass, but earlier settings persist: after a pass at 20 to
            // 29 health sets the minimum to 1, health below 20 sets the maximum to 4, giving waits
            // of 1 to 3 seconds.
            if (PlayerHandler.bossHealth < 10) {
                spawnMaxSec = 2;
            }
            else if (PlayerHandler.bossHealth < 20) {
                spawnMaxSec = 4;
            } else if (PlayerHandler.bossHealth < 30) {
                spawnMinSec = 1;
            } else if (PlayerHandler.bossHealth < 40) {
                spawnMinSec = 2;
            }
            
            yield return new WaitForSeconds(Random.Range(spawnMinSec, spawnMaxSec));
            Instantiate(ghost);
        }
    }
}
