/*
 * Slides the gameplay panel in when the scene starts, and fades the whole Canvas out when the game
 * ends. Start places the panel at x = 500, and MoveIN springs it to the origin with iTween after
 * time_delay; the oncomplete callback snaps it there and stops the tween. MoveOut is private and
 * only sets fade. Once fade is set, Update runs the board's final animation and swaps the visible
 * objects on the frame when alpha is still 1. It then lowers alpha to 0 and calls setOutPosition,
 * which starts the game-over fade-in.
 */
using UnityEngine;

public class Anim_Canvas_GamePlay : MonoBehaviour {

    public float time_anim;
    public float time_delay;

    public GameObject level;
    public GameObject piece;
    public GameObject placeHolders;
    public GameObject board;

    private CanvasGroup canvas;
    private bool fade;

    private float alpha;
    private Vector3 posIN = Vector3.zero;
    private Vector3 posOUT = new Vector3(500f, 0, 0);

    void Start()
    {
        fade = false;
        canvas = GameObject.Find("Canvas").GetComponent<CanvasGroup>();
        // alpha starts from the Canvas group's current value, so the first-frame check alpha == 1
        // fires only if the canvas was fully visible.
        alpha = canvas.alpha;

        gameObject.transform.position = posOUT;

        MoveIN();
    }

    void Update()
    {
        if (fade)
        {
            if (alpha == 1)
            {
                startOut();
            }
            alpha -= Time.deltaTime;
            // Clearing fade here makes the alpha == 0 branch below run on exactly one frame.
            if (alpha <= 0)
            {
                fade = false;
                alpha = 0;
            }
            canvas.alpha = alpha;
            if (alpha == 0)
            {
                setOutPosition();
            }
        }
    }
	
    private void MoveIN()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", posIN, "delay", time_delay, "time", time_anim, "easeType", iTween.EaseType.spring, "oncomplete", "setINPosition"));
    }

    private void MoveOut()
    {
        fade = true;
    }

    private void setINPosition()
    {
        Debug.Log("SetPosition After animation canvas");
        gameObject.transform.position = posIN;
        iTween.Stop(gameObject);
    }

    private void startOut()
    {
        board.GetComponent<RotateGrid>().Anim_Final();
        level.SetActive(true);
        placeHolders.SetActive(false);
        piece.SetActive(false);
    }

    private void setOutPosition()
    {
        Debug.Log("SetOUT After animation canvas");
        gameObject.transform.position = posOUT;
        // The game-over container is looked up by name and its MoveIN starts the game-over
        // fade-in.
        GameObject.Find("Container_GameOver").GetComponent<Anim_Canvas_GameOver>().MoveIN();
        iTween.Stop(gameObject);
    }
}
