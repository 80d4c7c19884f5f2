using UnityEngine;

public class GoToMenuOnBack : MonoBehaviour {
	
	// Update is called once per frame
	public virtual void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) && !Pause._paused && Player.PAUSABLE == true) {
			((Pause) FindObjectOfType(typeof(Pause))).pause();
		}
	}
}
