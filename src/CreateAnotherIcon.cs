/*
 * Empty component whose Start and Update methods do nothing.
 */
using UnityEngine;

public class CreateAnotherIcon : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
	
	}
}
