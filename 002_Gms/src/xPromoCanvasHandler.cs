/*
 * Displays the promotion prepared by xPromoBRALEFEN on a canvas that persists across scenes.
 * Update mirrors that object's sprite and studio logo each frame, ShowAD opens the panel, and the
 * click handlers open the ad's URL or close the panel. The button text is set once in Awake from
 * the system language.
 */
using UnityEngine;
using UnityEngine.UI;

public class xPromoCanvasHandler : MonoBehaviour
{
	public Sprite logoBradatro;
	public Sprite logoBRALEFEN;
	public Image imageAd;
	public Image imageLogo;
	public GameObject Ad;
	public Text message;
	public static xPromoCanvasHandler instance;

	void Awake()
	{
		//singleton class
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
		}
		else
		{
			instance = this;
			GameObject.DontDestroyOnLoad(gameObject);

			SetText(Application.systemLanguage);
		}
	}

	/// <summary>
	/// Needs xPromoBRALEFEN.instance before the first frame; the image is reassigned only when the
	/// sprite has changed.
	/// </summary>
	void Update()
	{
		if(imageAd.sprite != xPromoBRALEFEN.instance.sprite)
		{
			imageAd.sprite = xPromoBRALEFEN.instance.sprite;
		}

		// A company value of bradatro selects logoBradatro, any other non-empty value selects
		// logoBRALEFEN, and an empty value keeps the current logo.
		if(xPromoBRALEFEN.instance.company != string.Empty)
		{
			if(xPromoBRALEFEN.instance.company == "bradatro"){
				if(imageLogo.sprite != logoBradatro){
					imageLogo.sprite = logoBradatro;
				}
			}
			else{
				imageLogo.sprite = logoBRALEFEN;
			}
		}
	}


	void SetText(SystemLanguage language)
	{
		// Chinese and ChineseSimplified share one text; any language not listed falls to the
		// default.
		switch(language)
		{
		      case SystemLanguage.Italian:
				message.text ="SCARICA GRATIS";
			    break;
		      case SystemLanguage.Portuguese:
				message.text ="BAIXE JÁ";
			    break;
		      case SystemLanguage.Spanish:
				message.text ="DESCÁRGALO AHORA";
			    break;
		      case SystemLanguage.German:
				message.text ="JETZT HERUNTERLADEN";
			    break;
		      case SystemLanguage.French:
				message.text ="TÉLÉCHARGER MAINTENANT";
			    break;
		      case SystemLanguage.Russian:
				message.text ="Загрузить";
			    break;
		      case SystemLanguage.Korean:
				message.text ="내려받기";
			    break;
		      case SystemLanguage.Chinese:
				message.text ="下载";
			    break;
		      case SystemLanguage.ChineseSimplified:
				message.text ="下载";
			    break;
		      case SystemLanguage.ChineseTraditional:
				message.text ="下載";
			    break;
		      case SystemLanguage.Japanese:
				message.text ="ダウンロード";
			    break;
		      default:
				message.text ="DOWNLOAD NOW";
				break;
		}
	}

	void ShowAD()
	{
		// Nothing opens while promotion is disabled or no sprite has downloaded; clearing _enabled
		// afterwards means a second call shows nothing.
		if(!xPromoBRALEFEN.instance._enabled || xPromoBRALEFEN.instance.sprite == null)
		{
			return;
		}

		xPromoBRALEFEN.instance._enabled = false;

		if(imageAd.sprite != xPromoBRALEFEN.instance.sprite)
		{
			imageAd.sprite = xPromoBRALEFEN.instance.sprite;
		}
		
		if(xPromoBRALEFEN.instance.company == "bradatro")
		{
			imageLogo.sprite = logoBradatro;
		}
		else
		{
			imageLogo.sprite = logoBRALEFEN;
		}
		
		Ad.SetActive(true);
	}

	void CloseAD()
	{
		Ad.SetActive(false);
	}

	public void ClickOnAd()
	{
		// Opens the link from GetUrlApp, then hides the panel.
		Application.OpenURL(xPromoBRALEFEN.instance.GetUrlApp());
		CloseAD();
	}

	public void ClickClose()
	{
		CloseAD();
	}
}
