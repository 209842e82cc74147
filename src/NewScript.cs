/*
 * A MonoBehaviour whose Start and Update methods do nothing.
 */
using UnityEngine;

public class NewScript : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
