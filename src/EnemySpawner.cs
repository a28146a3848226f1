/*
 * Repeatedly spawns a random enemy prefab at the left or right spawn point, with spawn interval
 * and speed tuned by how many levels are complete. Start finds the player, sets the tuning and
 * then runs the endless coroutine. A spawn is skipped when the player stands within noSpawnRange
 * of the chosen point, and right-side enemies move left and are mirrored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour {

    [SerializeField] private GameObject[] enemies;
    private GameObject enemy;

    [SerializeField] private Transform leftPos;
    [SerializeField] private Transform rightPos;

    private int enemyIndex;
    private int randomSide;

    private float noSpawnRange = 5f;
    private int minSecs = 3;
    private int maxSpeed = 10;

    private GameObject player;
    private int maxSecs;
    private int minSpeed;


    // Start is called before the first frame update
    void Start() {
        player = GameObject.FindGameObjectWithTag("Player");
        HandleSpawnerParams();
        StartCoroutine(SpawnMonsters());
    }

    /// <summary>
    /// Later levels get faster enemies and shorter waits; with no level complete, minSpeed is 5 and
    /// maxSecs is 7.
    /// </summary>
    private void HandleSpawnerParams() {
        if (PlayerHandler.level3Complete) {
            minSpeed = 8;
            maxSecs = 4;
        } else if (PlayerHandler.level2Complete) {
            minSpeed = 7;
            maxSecs = 5;
        } else if (PlayerHandler.level1Complete) {
            minSpeed = 6;
            maxSecs = 6;
        } else {
            minSpeed = 5;
            maxSecs = 7;
        }
    }

    private IEnumerator SpawnMonsters() {
        while (true) {
            // Integer Random.Range excludes its upper bound, so with minSecs 3 and maxSecs 7 the
            // wait is 3 to 6 whole seconds.
            yield return new WaitForSeconds(Random.Range(minSecs, maxSecs));
            enemyIndex = Random.Range(0, enemies.Length);
            randomSide = Random.Range(0, 2);
            if (randomSide == 0) {
                if (Mathf.Abs(player.transform.position.x - leftPos.position.x) > noSpawnRange) {
                    enemy = Instantiate(enemies[enemyIndex]);
                    enemy.transform.position = leftPos.position;
                    // This is set after Instantiate, so it overrides the 7 that Enemy.Awake
                    // assigned; with minSpeed 5 and maxSpeed 10 the speed is 5 to 9.
                    enemy.GetComponent<Enemy>().speed = Random.Range(minSpeed, maxSpeed);
                }

            } else {
                if (Mathf.Abs(player.transform.position.x - rightPos.position.x) > noSpawnRange) {
                    enemy = Instantiate(enemies[enemyIndex]);
                    enemy.transform.position = rightPos.position;
                    enemy.GetComponent<Enemy>().speed = -Random.Range(minSpeed, maxSpeed);
                    enemy.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
        }
    }

}
