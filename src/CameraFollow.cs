/*
 * Moves the camera after each frame to the player's x and y while keeping its own z, and removes
 * all AudioListeners but the first one found.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	Transform player;
	Vector3 tempPos;
	AudioListener[] audioListeners;

	void Awake(){
		audioListeners = FindObjectsOfType<AudioListener> ();
	}

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;

		// Index 0 is kept; every other listener gathered in Awake is destroyed.
		for (int i = 0; i < audioListeners.Length; i++) {
			if (i != 0) {
				DestroyImmediate (audioListeners[i]);
			}
		}
			
	}
	
	void LateUpdate () {
		if (player) {
			tempPos = transform.position;
			tempPos.x = player.position.x;
			tempPos.y = player.position.y;
			transform.position = tempPos;
		}
	}
}
