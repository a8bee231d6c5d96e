/*
 * Rocks the object between its own rotation and rotateTo with a looping ping-pong iTween that
 * starts after time_delay. It treats a single tap ending on its own CircleCollider2D as a button
 * press. Update reads only the first touch and converts it to world space through the object named
 * Camera. It then raycasts with a zero direction, so only colliders under that point are hit.
 */
using UnityEngine;

public class Anim_Cloud : MonoBehaviour {

    public Vector3 rotateTo;
    public float time_delay;
    private GameObject cm;

    private float time_anim = 0.4f;

    void Start()
    {
        cm = GameObject.Find("Camera");
        Invoke("StartTheAnimation", time_delay);
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            TouchPhase phase = touch.phase;
            
            Vector3 touchPosition = cm.GetComponent<Camera>().ScreenToWorldPoint(touch.position);
            RaycastHit2D hit = Physics2D.Raycast(touchPosition,Vector2.zero);
            // The tap counts only if the hit collider is this object's circle, the touch is ending
            // and tapCount is 1, so a held touch fires only when it lifts and double taps are
            // ignored.
            if (hit.collider != null && hit.collider == gameObject.GetComponent<CircleCollider2D>() && phase == TouchPhase.Ended && touch.tapCount == 1)
            {
                GOtoSoundCloud();
            }
        }
    }

    private void StartTheAnimation()
    {
        iTween.RotateTo(gameObject, iTween.Hash("rotation", rotateTo, "time", time_anim, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
    }

    private void GOtoSoundCloud()
    {
        Singleton<SoundsManager>.Instance.PLAY_sound(Singleton<SoundsManager>.Instance.sfx_button);
        // Plays the button sound, then delegates to the settings button handler found by name.
        GameObject.Find("Buttons_Handler_settings").GetComponent<Buttons_Handler_settings>().Click_SoundCloud();
    }
}
