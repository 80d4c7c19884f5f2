/*
 * On a hazard's trigger, a living player gets onHazardousEnter with this object, and a "Close
 * Shave" collider raises a close-shave message with the hazard's height.
 */
using UnityEngine;

[System.Serializable]
public class Hazardous : MonoBehaviour {
	private Sprite _sprite;
	public void OnTriggerEnter (Collider other) {
		if (other.gameObject.CompareTag("Player") && Player.IS_ALIVE) {
			GameObject player = other.gameObject; 
			player.SendMessage ("onHazardousEnter", gameObject);
		} else if (other.gameObject.CompareTag("Close Shave")) {
			new MessageCloseShave(transform.position.y);
		}
	}
}
