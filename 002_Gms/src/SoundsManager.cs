/*
 * Plays every game sound effect through one AudioSource and keeps a mute setting saved with
 * PlayerPrefsX under isMute. Start adds the AudioSource, restores the mute state and loads each
 * clip from Resources/Sounds by file name. PLAY_sound sets pitch and volume for the given clip
 * before PlayOneShot, and PLAY_sound_type picks one of six piece clips by number. Both methods
 * play nothing while muted. ChangeSoundsStatus flips the flag, the source's mute and the saved
 * value together.
 */
using UnityEngine;

public class SoundsManager : Singleton<SoundsManager>
{
    /// <summary>
    /// Start and ChangeSoundsStatus keep IsMute and ad.mute equal; setting IsMute directly changes
    /// only the flag, not ad.mute or the saved value.
    /// </summary>
    public bool _isMute;
    public bool IsMute
    {
        get { return _isMute; }
        set { _isMute = value; }
    }

    // Sounds
    public AudioClip sfx_button;
    public AudioClip sfx_coins_earned;
    public AudioClip sfx_coins_subtracted;
    public AudioClip sfx_gameOver;
    public AudioClip sfx_piece_dropped;
    public AudioClip sfx_piece_misplaced;
    public AudioClip sfx_tic;
    public AudioClip sfx_tool_finder_loop;
    public AudioClip sfx_tool_trash_dialog;
    public AudioClip sfx_tool_trash_swapPiece;
    public AudioClip sfx_rotatePiece;
    public AudioClip sfx_ringCleared;
    public AudioClip type1;
    public AudioClip type2;
    public AudioClip type3;
    public AudioClip type4;
    public AudioClip type5;
    public AudioClip type6;

    public AudioClip sfx_levelup;
    public AudioClip sfx_combo;
    public AudioClip sfx_supercombo;


    /// <summary>
    /// Every method shares this one source, so pitch and volume set by one call stay in place until
    /// a later call changes them.
    /// </summary>
    public AudioSource ad;


    // Use this for initialization
    void Start () {

        // Creates the source that all sounds go through.
        this.gameObject.AddComponent<AudioSource>();
        ad = this.gameObject.GetComponent<AudioSource>();

        ad.playOnAwake = false;
        ad.volume = 0.3f;
        // Defaults to unmuted when no value has been saved.
        ad.mute = PlayerPrefsX.GetBool("isMute", false);
        IsMute = ad.mute;

        sfx_button = Resources.Load<AudioClip>( "Sounds/sfx_button" );
        sfx_coins_earned = Resources.Load<AudioClip>("Sounds/sfx_coins_earned");
        sfx_coins_subtracted = Resources.Load<AudioClip>("Sounds/sfx_coins_subtracted");
        sfx_gameOver = Resources.Load<AudioClip>("Sounds/sfx_gameOver");
        sfx_piece_dropped = Resources.Load<AudioClip>("Sounds/sfx_piece_dropped");
        sfx_piece_misplaced = Resources.Load<AudioClip>("Sounds/sfx_piece_misplaced");
        sfx_tic = Resources.Load<AudioClip>("Sounds/sfx_tic");
        sfx_tool_finder_loop = Resources.Load<AudioClip>("Sounds/sfx_tool_finder_loop");
        sfx_tool_trash_dialog = Resources.Load<AudioClip>("Sounds/sfx_tool_trash_dialog");
        sfx_tool_trash_swapPiece = Resources.Load<AudioClip>("Sounds/sfx_tool_trash_swapPiece");
        sfx_rotatePiece = Resources.Load<AudioClip>("Sounds/sfx_rotatePiece");
        sfx_ringCleared = Resources.Load<AudioClip>("Sounds/sfx_ringCleared");
        sfx_levelup = Resources.Load<AudioClip>("Sounds/sfx_levelup");
        sfx_combo = Resources.Load<AudioClip>("Sounds/sfx_combo");
        sfx_supercombo = Resources.Load<AudioClip>("Sounds/sfx_supercombo");

        // Piece clips type1 to type6, selected by the number PLAY_sound_type receives.
        type1 = Resources.Load<AudioClip>("Sounds/type1");
        type2 = Resources.Load<AudioClip>("Sounds/type2");
        type3 = Resources.Load<AudioClip>("Sounds/type3");
        type4 = Resources.Load<AudioClip>("Sounds/type4");
        type5 = Resources.Load<AudioClip>("Sounds/type5");
        type6 = Resources.Load<AudioClip>("Sounds/type6");

    }

    public void Initialize() { }
	
    /// <summary>
    /// Cambia entre silenciante y no silenciar el sonido del juego
    /// </summary>
    public void ChangeSoundsStatus() {
        IsMute = !IsMute;
        ad.mute = IsMute;
        PlayerPrefsX.SetBool("isMute", IsMute);
    }

    /// <summary>
    /// Reproduce el sonido pasado por parametro
    /// </summary>
    /// @param clip , el sonido que quieres reproducir
    public void PLAY_sound(AudioClip clip) {

        // When muted, the clip is never started, rather than being played silently through the
        // muted source.
        if (!IsMute)
        {
            // default volume
            ad.volume = 0.3f;

            // Volume is reset to 0.3 on each call because sfx_tic raises it to 0.5 and
            // PLAY_sound_type lowers it to 0.1. The button and rotate clips then play at pitch 3
            // and every other clip at pitch 1, matched by reference to the loaded clips.
            if (clip == sfx_button || clip == sfx_rotatePiece)
            {
                ad.pitch = 3f;
            }
            else
            {
                if (clip == sfx_tic)
                {
                    ad.volume = 0.5f;
                }
                ad.pitch = 1f;
            }
            ad.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Reproduce un sonido de pieza en funcion del tipo de pieza que se indica en el parametro
    /// </summary>
    /// @param int , el tipo de pieza que quieres reproducir
    public void PLAY_sound_type(int i)
    {
        if (!IsMute)
        {
            // Piece sounds use the same pitch 3 as the button sound, at 0.1 volume. Both settings
            // carry over to later sounds until PLAY_sound sets them again.
            ad.pitch = 3f;
            ad.volume = 0.1f;

            // Numbers outside 1 to 6, such as 0 or 7, fall to default and play type1.
            switch (i)
            {
                case 1:
                    ad.PlayOneShot(type1);
                    break;
                case 2:
                    ad.PlayOneShot(type2);
                    break;
                case 3:
                    ad.PlayOneShot(type3);
                    break;
                case 4:
                    ad.PlayOneShot(type4);
                    break;
                case 5:
                    ad.PlayOneShot(type5);
                    break;
                case 6:
                    ad.PlayOneShot(type6);
                    break;
                default:
                    ad.PlayOneShot(type1);
                    break;
            }
        }
    }
}
