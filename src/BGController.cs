/*
 * Plays a background animator reaction to each enemy click while enabled.
 */
using UnityEngine;

public class BGController : MonoBehaviour { 

	Animator ac;

	void Awake () {
		ac = GetComponent<Animator> ();

	}

	void OnEnable() {
		Control.OnEnemyClick += OnEnemyClick;
	}

	void OnDisable() {
		Control.OnEnemyClick -= OnEnemyClick;
	}

	void OnEnemyClick(bool isCrit) {
		// Integer Range excludes its upper bound, giving 0 or 1.
		int random = Random.Range (0, 2); 
		ac.SetInteger ("random", random);
		ac.SetTrigger (isCrit ? "crit" : "click");
	}
}
