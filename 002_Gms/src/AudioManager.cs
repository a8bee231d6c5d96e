/*
 * The music: an AudioSource of its own loops the background clip from the start, muted or not
 * as the player last chose. ChangeSoundsStatus flips the choice and remembers it ("isMuteMusic"),
 * as SoundsManager does for the effects.
 */
using UnityEngine;

public class AudioManager : Singleton<AudioManager> {

	public bool _isMute;
	public bool IsMute {
		get { return _isMute; }
		set { _isMute = value; }
	}

	public AudioClip music;

	public AudioSource am;

	// Use this for initialization
	void Start () {
		this.gameObject.AddComponent<AudioSource> ();
		am = this.gameObject.GetComponent<AudioSource> ();

		music = Resources.Load<AudioClip> ("Sounds/music");

		am.playOnAwake = false;
		am.loop = true;
		am.clip = music;
		am.mute = PlayerPrefsX.GetBool ("isMuteMusic", false);
		IsMute = am.mute;
		am.Play ();
	}

	public void InitializeSingleton () { }

	/// <summary>
	/// Cambia entre silenciar y no silenciar la musica del juego
	/// </summary>
	public void ChangeSoundsStatus () {
		IsMute = !IsMute;
		am.mute = IsMute;
		PlayerPrefsX.SetBool ("isMuteMusic", IsMute);
	}
}
