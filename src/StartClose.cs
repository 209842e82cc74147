/*
 * Hides its GameObject 0.2 seconds after Start, then removes this component.
 */
using UnityEngine;

public class StartClose : MonoBehaviour {

	void Start () {
		Invoke("DestroyThis",0.2f);
	}


	public void DestroyThis() {
		NGUITools.SetActive(gameObject,false);
		NGUITools.Destroy(this);
	}
}
