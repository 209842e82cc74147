using UnityEngine;

public class Music : MonoBehaviour {

	public AudioClip[] Music_;
	public AudioClip LastMusic;
	public AudioClip Playnow;

	void Start () {
	}
	
	void Update () {
		// When the track ends, pick a random different clip; with only one clip in Music_ that clip
		// plays again.
		if (Game_Statistic.Music == true && !audio.isPlaying) { 
			if (LastMusic != null) {
				LastMusic = Playnow;
			}
			Playnow = Music_[Random.Range (0, Music_.Length)];
			while (Playnow == LastMusic && Music_.Length > 1) {
				Playnow = Music_[Random.Range (0, Music_.Length)];
			}
			audio.clip = Playnow;
			audio.Play ();
			LastMusic = Playnow;
		}
	}
}
