/*
 * Sends a ghost from the boss's current position across the origin to the mirrored point, either
 * diagonally or along one axis. OnEnable picks the path at random and stores a direction string
 * and a slope. FixedUpdate reads both on each physics tick to advance the local position.
 */
using UnityEngine;

public class GhostFollow : MonoBehaviour {

    private Vector3 bossPosition;
    private Vector3 currentPos;

    private float distance;

    private float yDistance;
    private float xDistance;

    private float newX;
    private float newY;

    private float theta;

    private Vector3 startPosition;
    private Vector3 endPosition;

    private float slope;

    private int random;

    private string direction;

    void OnEnable() {
        bossPosition = GameObject.FindGameObjectWithTag("Boss").transform.localPosition;
        transform.localPosition = bossPosition;

        // A boss on the right makes the ghost face left by mirroring its x scale.
        if(bossPosition.x > 0) {
            transform.localScale = new Vector3(-1, 1, 0);
        }

        random = Random.Range(0, 2);
        startPosition = bossPosition;
        
        if (random == 0) {
            // Mirroring through the origin puts start and end on one line through it, so
            // FixedUpdate can use y = slope * x.
            endPosition = -startPosition;

            if(startPosition.x < endPosition.x) {
                direction = "DIAGPOSITIVE";
            } else {
                direction = "DIAGNEGATIVE";
            }

            slope = (endPosition.y - startPosition.y) / (endPosition.x - startPosition.x);
        } else {
            // The longer axis is chosen, and slope here holds a per-second speed that covers the
            // distance in 4 seconds; from x 20 to -20 it is -10.
            if (Mathf.Abs(startPosition.x) >= Mathf.Abs(startPosition.y)) {
                endPosition = new Vector3(-startPosition.x, startPosition.y, 0);
                direction = "STRAIGHTX";
                slope = (endPosition.x - startPosition.x) / 4;
            } else {
                endPosition = new Vector3(startPosition.x, -startPosition.y, 0);
                direction = "STRAIGHTY";
                slope = (endPosition.y - startPosition.y) / 4;
            }
        }
    }

    void FixedUpdate() {
        currentPos = transform.localPosition;

        if (direction == "DIAGPOSITIVE") {
            newX = currentPos.x + 3 * Time.deltaTime;
            newY = slope * newX;
        } else if  (direction == "DIAGNEGATIVE") {
            newX = currentPos.x - 3 * Time.deltaTime;
            newY = slope * newX;
        } else if (direction == "STRAIGHTX") {
            newX = currentPos.x + slope * Time.deltaTime;
            newY = startPosition.y;
        } else {
            newX = startPosition.x;
            newY = currentPos.y + slope * Time.deltaTime;

        }

        transform.localPosition = new Vector3(newX, newY, 0);
    }


}
