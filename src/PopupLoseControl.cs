/*
 * When shown, disables the player's collider and stops all sound through shared singletons.
 */
using UnityEngine;

public class PopupLoseControl : MonoBehaviour {
	void OnEnable () {
		MyPlaneController.instance.colliderPlayer.enabled = false;
		SoundController.instance.StopAllSound();
	}	
}
