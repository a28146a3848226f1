/*
 * Acts as a kill floor: the player touching it reloads the current scene, and any other object
 * that hits it is destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LowerBand : MonoBehaviour {

	private void OnCollisionEnter2D(Collision2D collision) {
		if(collision.gameObject.tag == ("Player")) {
            string currentLevel = SceneManager.GetActiveScene().name;
			PlayerHandler.isAlive = false;
            SceneManager.LoadScene(currentLevel);
		} else {
			Destroy (collision.gameObject);
		}
	}
}
