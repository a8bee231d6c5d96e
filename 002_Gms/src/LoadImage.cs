/*
 * Shows a promotional image when the scene starts. It finds the object named XPromo and keeps its
 * own Button disabled. The panel, image, buttons and logo are turned on only if that object
 * exists, is not flagged NotShow and holds a texture.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadImage : MonoBehaviour {

    int tryCounter;
    public Image im;
    GameObject xPromoGO;
    public GameObject panel;
    public GameObject fakeButton;
    public GameObject closeButton;
    public GameObject logo;
    Button bt;
    bool loadedImage;
    float timeDelay = 1;

    void Start () {

        loadedImage = false;
        tryCounter = 0;

        if(GameObject.Find("XPromo"))
        {
            xPromoGO = GameObject.Find("XPromo");

        }
        else
        {
            xPromoGO = null;
        }
        bt = GetComponent<Button>();
        // Stays disabled unless ActiveADS finds an image to show, so clicks do nothing otherwise.
        bt.enabled = false;
        ActiveADS();
    }

    void ActiveADS()
    {
        // If any check fails, the image and buttons keep their scene state.
        if (xPromoGO != null && !loadedImage 
                && !xPromoGO.GetComponent<XPromo>().NotShow 
                && xPromoGO.GetComponent<XPromo>().TextureAD != null)
        {
            fakeButton.SetActive(true);
            panel.SetActive(true);
            im.sprite = GetSprite(xPromoGO.GetComponent<XPromo>().TextureAD);
            im.enabled = true;
            bt.enabled = true;
            closeButton.SetActive(true);
            logo.SetActive(true);
            loadedImage = true;
        }
    }

    public bool LoadedImage
    {
        get
        {
            return loadedImage;
        }
    }

    Sprite GetSprite(Texture2D textureAD)
    {
        if (textureAD == null)
        {
            return null;
        }
        // The Rect covers the whole texture and the (0.5, 0.5) pivot centres the sprite; a 512x256
        // texture gives Rect(0, 0, 512, 256).
        return Sprite.Create(textureAD, new Rect(0, 0, textureAD.width, textureAD.height), new Vector2(0.5f, 0.5f));
    }
}
