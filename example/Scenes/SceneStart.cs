/*
 * scene_start: the splash (PlayerLogo) with its loading text, the cross-promotions (XPromo,
 * xPromoBRALEFEN and the "xPromoAD" popup, which keep themselves across scenes) and AppsFlyer.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the splash scene: the camera with its CameraHandler, the logo with the loading dots, and
/// the promotion, attribution and dialog objects.
/// </summary>
public static class SceneStart
{
	public static void Build()
	{
		Make.Camera().gameObject.AddComponent<CameraHandler>();

		// Before PlayerLogo, whose Awake shows or hides it.
		GameObject xp = Make.Obj("XPromo");
		// The same "dropa" goes to xPromoBRALEFEN.currentApp below.
		xp.AddComponent<XPromo>().currentGame = "dropa";

		Image logo = Make.Img("PlayerLogo", null, "logo", 0f, 60f);
		// PlayerLogo is handed the XPromo object made above.
		logo.gameObject.AddComponent<PlayerLogo>().xp = xp;

		Text loadingTXT = Make.Txt("Text_loading", null, "LOADING", 0f, -150f);
		GameObject loading = Make.Obj("Loading", loadingTXT.gameObject, 40f, -150f);
		Image[] dots = new Image[3];
		for (int i = 0; i < dots.Length; i++)
		{
			// Dots step 8 along x from 40: i = 0, 1 and 2 give 40, 48 and 56. All of them start
			// disabled.
			dots[i] = Make.Img("dot_" + (i + 1), loading, "dot", 40f + 8f * i, -150f);
			dots[i].enabled = false;
		}
		loading.AddComponent<Loading>().dots = dots;
		Make.Anim(loading, 1f, null, false);

		xPromoBRALEFEN promo = Make.Obj("xPromoBRALEFEN").AddComponent<xPromoBRALEFEN>();
		promo.currentApp = "dropa";
		promo.URL_APPSETTINGS = "http://xpromo.studio.example/appsettings.json";
		promo.URL_XPROMO = "http://xpromo.studio.example/xpromo.json";

		GameObject adGO = Make.Obj("xPromoAD");
		adGO.AddComponent<Canvas>();
		xPromoCanvasHandler ad = adGO.AddComponent<xPromoCanvasHandler>();
		ad.logoBradatro = Make.Sprite("logo_bradatro");
		ad.logoBRALEFEN = Make.Sprite("logo_bralefen");
		ad.Ad = Make.Obj("Ad", adGO, 0f, 0f, -5f);
		// The ad image is a button with no sprite whose click runs ad.ClickOnAd; imageAd keeps its
		// Image.
		ad.imageAd = Make.Btn("Image_ad", ad.Ad, null, 0f, 20f, ad.ClickOnAd).GetComponent<Image>();
		ad.imageLogo = Make.Img("Image_logo", ad.Ad, "logo_bralefen", 0f, -200f);
		ad.message = Make.Txt("Text_download", ad.Ad, string.Empty, 0f, -160f);
		Make.Btn("Button_closeAd", ad.Ad, "close", 130f, 230f, ad.ClickClose);
		// The popup lies over whatever scene it shows in.
		Make.SetZ(ad.Ad.transform, -5f);
		// Hidden only after all its children are made.
		ad.Ad.SetActive(false);

		OBMENOAppsFlyer af = Make.Obj("OBMENOAppsFlyer").AddComponent<OBMENOAppsFlyer>();
		af.appID = "1000000001";
		af.packegeName = "com.weldarex.dropa";

		Make.Obj("CustomDialog").AddComponent<CustomDialog>();
	}
}
