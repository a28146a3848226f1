/*
 * Starts the game with the character whose button was pressed; that button object's name must be
 * its integer index into PlayerHandler's players.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class PlayerSelectController : MonoBehaviour {

	public void PlayGame() {
		int selectedCharIndex = int.Parse (EventSystem.current.currentSelectedGameObject.name);
		PlayerHandler.instance.CharIndex = selectedCharIndex;
		SceneManager.LoadScene ("MainScene");
	}
}
