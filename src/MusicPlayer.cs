using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	static MusicPlayer instance = null;

	//music tracks
	public AudioClip menuClip;
	public AudioClip gameClip;

	AudioSource music;


	// Use this for initialization
	void Start () {

		// Start runs again in every scene holding a copy, and the copy destroys itself so the
		// first player keeps going.
		if (instance != null)
		{
			Destroy (gameObject);
		} else {
			
			instance = this;
			GameObject.DontDestroyOnLoad (gameObject);

			music = GetComponent<AudioSource> ();
			music.clip = menuClip;
			music.loop = true;
			music.Play ();
		}
	}

	//update which track is playing
	void OnLevelWasLoaded(int level){
		print ("music player loaded level" + level);

		// Only the kept player switches tracks: a copy in a loaded scene has no source set.
		if (instance != this) {
			return;
		}
		music.Stop ();

		// Build index 1 plays the game clip and 0 and 2 the menu clip. Any other index restarts
		// the previous clip.
		if (level == 0) {
			music.clip = menuClip;
		}

		if (level == 1) {
			music.clip = gameClip;
		}
		if (level == 2) {
			music.clip = menuClip;
		}

		music.loop = true;
		music.Play ();

	}
}
