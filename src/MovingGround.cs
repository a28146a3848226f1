/*
 * Slides the platform back and forth along x within width units either side of its start position,
 * turning around at each bound.
 */
using UnityEngine;

public class MovingGround : MonoBehaviour {

	public float width = 5f;
	private bool moveLeft = true;
	public float groundSpeed = 5f;
	Vector3 groundPositionInit;
	Vector3 nextPos;

	// Use this for initialization
	void Start () {
		groundPositionInit = transform.position;
		// Objects whose name begins with R start moving right instead of left.
		if(name[0] == 'R')
			moveLeft = !moveLeft;
	}
	
	// Update is called once per frame
	void Update () {
		if (moveLeft) {
			nextPos = transform.position - new Vector3 (1, 0, 0) * groundSpeed * Time.deltaTime;
			if (nextPos.x < groundPositionInit.x - width) {
				// Overshoot is clamped to the bound; for example, starting at x 10 with width 5,
				// the platform stays between 5 and 15.
				transform.position = new Vector3 (groundPositionInit.x - width, 
					groundPositionInit.y, groundPositionInit.z);
				moveLeft = !moveLeft;
			} else
				transform.position = nextPos;
		} else {
			nextPos = transform.position + new Vector3 (1, 0, 0) * groundSpeed * Time.deltaTime;
			if (nextPos.x > groundPositionInit.x + width) {
				transform.position = new Vector3 (groundPositionInit.x + width, 
					groundPositionInit.y, groundPositionInit.z);
				moveLeft = !moveLeft;
			} else
				transform.position = nextPos;
		}
	}
}
