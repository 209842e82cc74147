/*
 * Forwards a click on this object to the ControlPanel component on the same object.
 */
using UnityEngine;

public class ControlButton : MonoBehaviour {
	ControlPanel cp;
	void Awake(){
		cp = gameObject.GetComponent<ControlPanel>();
	}

	void OnClick() {
		cp.OpenPanel();
	}
}
