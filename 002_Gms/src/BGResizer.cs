/*
 * Sizes the background image to a square whose side is the larger screen dimension, at least 667
 * pixels, so it covers the screen in either orientation. GiveSomeTransparance lowers the image
 * alpha to 0.3 and sets the parent canvas sort order to 1.
 */
using UnityEngine;

public class BGResizer : MonoBehaviour {

    private Color defaultColor;
    private Color semiTransparentColor;

	void Start()
    {
        defaultColor = GetComponent<UnityEngine.UI.Image>().color;
        semiTransparentColor = defaultColor;
        semiTransparentColor.a = 0.3f;
		int width = Screen.width;
		int height = Screen.height;
		int t = 0;

		if (width >= height) 
		{//landscape
			t = width;
		}
		else //portrait
		{
			t = height;
		}
			
		// For example, a 480x320 screen gives t = 480, which is raised to 667; a 1920x1080 screen
		// keeps 1920.
		if (t < 667) t = 667; //minimo per ipad/iphone

		gameObject.GetComponent<RectTransform> ().SetWidth (t);
		gameObject.GetComponent<RectTransform> ().SetHeight (t);
        
	}

    public void GiveSomeTransparance()
    {
        GetComponent<UnityEngine.UI.Image>().color = semiTransparentColor;
        GetComponentInParent<Canvas>().sortingOrder = 1;
    }

	void Update()
	{

	}
}
