/*
 * Fades a UI Text or Image in, from fully transparent to the color it had at start-up.
 * iTween.ValueTo drives a value from 0 to 1 over 0.5 seconds, after time_delay. Start hides the
 * element and disables its Button, and also its Animator except on Button_tutorial. iTween then
 * calls UpdateValue on each step and CompleteColor at the end, which restores the color and
 * re-enables the button. The no-ads and shop elements wait in Update until prices are stored; the
 * no-ads ones fade in only when NoAds is 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Fade : MonoBehaviour
{
    /// <summary>
    /// currentColor is scratch space for alpha edits; toColor is the color captured in Start, which
    /// CompleteColor restores exactly.
    /// </summary>
    private Color currentColor;
    private Color toColor;
    public float currentAlpha;
    /// <summary>
    /// Private, so every instance fades over half a second; only the delay can differ per object.
    /// </summary>
    private float time = 0.5f;
    public float time_delay;

    /// <summary>
    /// Set only for the gated no-ads and shop objects, and cleared on the first frame prices are
    /// stored, so their fade starts at most once.
    /// </summary>
    private bool needCheck;
    private Hashtable param;
    // Use this for initialization
    void Start()
    {
        needCheck = false;

        if (gameObject.GetComponent<Button>())
        {
            if (this.gameObject.name != "Button_tutorial")
            {
                // CompleteColor turns this back on, so the Animator and the Button stay off for
                // the whole fade.
                gameObject.GetComponent<Animator>().enabled = false;
            }

            gameObject.GetComponent<Button>().enabled = false;
        }

        if (gameObject.GetComponent<Text>())
        {
            // Text is checked before Image, so an object carrying both fades only its Text.
            toColor = gameObject.GetComponent<Text>().color;
            currentColor = toColor;
            currentColor.a = 0f;
            gameObject.GetComponent<Text>().color = currentColor;
        }
        else if (gameObject.GetComponent<Image>())
        {
            toColor = gameObject.GetComponent<Image>().color;
            currentColor = toColor;
            currentColor.a = 0f;
            gameObject.GetComponent<Image>().color = currentColor;
        }

        // iTween reads these keys, and the onupdate and oncomplete entries name methods that are
        // called by name, so renaming UpdateValue or CompleteColor silently breaks the fade.
        param = new Hashtable();
        param.Add("from", 0.0f);
        param.Add("to", 1.0f);
        param.Add("time", time);
        param.Add("delay", time_delay);
        param.Add("onupdate", "UpdateValue");
        param.Add("oncomplete", "CompleteColor");

        // Every other object fades in immediately; the five listed names instead wait for Update.
        if (!(this.gameObject.name == "BT_noAds" || this.gameObject.name == "TXT_noAds" || this.gameObject.name == "IC_noAds" || this.gameObject.name == "BT_shop" || this.gameObject.name == "IC_shop"))
        {
            FadeIN();
        }
        else
        {
            needCheck = true;

            if (this.gameObject.name == "BT_noAds" || this.gameObject.name == "TXT_noAds" || this.gameObject.name == "IC_noAds")
            {
                RemoveNOAdsButton();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.name.Equals("BT_noAds") || this.gameObject.name.Equals("TXT_noAds") || this.gameObject.name.Equals("IC_noAds"))
        {
            // Once prices are stored, the no-ads element fades in only if no-ads has not been
            // bought (NoAds == 0).
            if (LocalizationManager.Instance.isStoredPrices && needCheck)
            {
                needCheck = false;
                if (AdsManager.Instance.NoAds == 0)
                {
                    FadeIN();
                }
            }

            // This runs every frame, so once the element is fully visible and NoAds becomes 1, it
            // is cleared.
            RemoveNOAdsButton();
        }

        if (this.gameObject.name.Equals("BT_shop") || this.gameObject.name.Equals("IC_shop"))
        {
            if (LocalizationManager.Instance.isStoredPrices && needCheck)
            {
                needCheck = false;
               FadeIN();
            }
        }
    }

    private void RemoveNOAdsButton()
    {
        if (AdsManager.Instance.NoAds == 1)
        {
            if (this.gameObject.name.Equals("BT_noAds"))
            {
                // It acts only when alpha is exactly 1, which happens after CompleteColor with an
                // opaque authored color; clearing drops alpha to 0, so the action does not repeat.
                if (gameObject.GetComponent<Image>().color.a == 1)
                {
                    gameObject.GetComponent<Image>().color = Color.clear;
                    gameObject.GetComponent<Button>().enabled = false;
                }
            }
            else if (this.gameObject.name.Equals("TXT_noAds"))
            {
                if (gameObject.GetComponent<Text>().color.a == 1)
                {
                    gameObject.GetComponent<Text>().color = Color.clear;
                }
            }
            else if (this.gameObject.name.Equals("IC_noAds"))
            {
                if (gameObject.GetComponent<Image>().color.a == 1)
                {
                    gameObject.GetComponent<Image>().color = Color.clear;
                }
            }
        }
    }

    private void FadeIN()
    {
        // The same hashtable built in Start is reused on every call.
        iTween.ValueTo(this.gameObject, param);
    }

    /// <summary>
    /// Public because iTween calls it by name with val running from 0 to 1. It rereads the color
    /// each step, so only alpha changes: with val 0.5 and a white Text, the result is (1,1,1,0.5).
    /// </summary>
    public void UpdateValue(float val)
    {
        currentAlpha = val;
        if (gameObject.GetComponent<Text>())
        {
            currentColor = gameObject.GetComponent<Text>().color;
            currentColor.a = currentAlpha;
            gameObject.GetComponent<Text>().color = currentColor;
        }
        else if (gameObject.GetComponent<Image>())
        {
            currentColor = gameObject.GetComponent<Image>().color;
            currentColor.a = currentAlpha;
            gameObject.GetComponent<Image>().color = currentColor;
        }
    }

    private void CompleteColor()
    {
        if (gameObject.GetComponent<Text>())
        {
            // The final alpha is the authored alpha, not necessarily 1.
            gameObject.GetComponent<Text>().color = toColor;
        }
        else if (gameObject.GetComponent<Image>())
        {
            gameObject.GetComponent<Image>().color = toColor;
        }

        if (gameObject.GetComponent<Button>())
        {
            if (this.gameObject.name != "Button_tutorial")
            {
                gameObject.GetComponent<Animator>().enabled = true;
            }

            gameObject.GetComponent<Button>().enabled = true;
        }

        // Removes the finished tween from this object.
        iTween.Stop(gameObject);
    }
}
