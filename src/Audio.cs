using UnityEngine;

/// <summary>
/// The game's sounds. The first Audio stays for the whole run; a copy in a later scene removes
/// itself.
/// </summary>
public class Audio : MonoBehaviour {
	public enum STATE_AUDIO_NAME {
		BACKGROUND,
		PLAY_GAME_BACK,
		BUTTON,
		WIN,
		LOSE,
		WHISTLING_SCORE,
		WHISTLING_END,
		SPIKE_OUR,
		SPIKE_OTHER,
		DIG_BALL_OUR,
		DIG_BALL_OTHER,
		MALE_SPIKE,
		MALE_DIG,
		FEMALE_SPIKE,
		FEMALE_DIG,
	}

	public static Audio instance;

	/// <summary>
	/// One clip for each STATE_AUDIO_NAME, in its order.
	/// </summary>
	public AudioClip[] clips;

	private AudioSource audioSource;

	void Awake() {
		if(instance != null) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		audioSource = GetComponent<AudioSource>();
	}

	public void playSound(STATE_AUDIO_NAME name) {
		audioSource.PlayOneShot(clips[(int)name]);
	}
}
