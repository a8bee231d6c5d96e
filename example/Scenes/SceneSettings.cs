/*
 * scene_settings: back, the sound and music toggles, restore purchases (hidden by its handler),
 * the credits texts, the SoundCloud button and the cloud that opens the same link when tapped.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SceneSettings
{
	public static void Build()
	{
		Make.Camera();

		GameObject canvas = Make.Obj("Canvas");
		canvas.AddComponent<Canvas>();

		// First, so that its Start hides the restore button before the button's own Fade starts.
		Buttons_Handler_settings bh = Make.Obj("Buttons_Handler_settings").AddComponent<Buttons_Handler_settings>();
		Texts_Handler_settings th = Make.Obj("Texts_Handler_settings").AddComponent<Texts_Handler_settings>();

		Button back = Make.Btn("Button_back", canvas, "back", -120f, 240f, bh.Click_Back);
		back.gameObject.AddComponent<Fade>();
		Button sound = Toggle("Button_sound", canvas, "sound", -60f, true);
		Button music = Toggle("Button_music", canvas, "music", 60f, false);

		Button restore = Make.Btn("Button_restore", canvas, "restore", 0f, 40f, bh.Click_Restore);
		restore.gameObject.AddComponent<Fade>();
		bh.restoreBT = restore.gameObject;
		th.restorePurchases = Make.Txt("Text_restorePurchases", restore.gameObject, string.Empty, 0f, 16f);
		th.restorePurchases.gameObject.AddComponent<Fade>();
		bh.restorTXT = th.restorePurchases.gameObject;

		th.artAndDesign = Make.Txt("Text_artAndDesign", canvas, string.Empty, 0f, -20f);
		th.programming = Make.Txt("Text_programming", canvas, string.Empty, 0f, -50f);
		th.musicBy = Make.Txt("Text_musicBy", canvas, string.Empty, 0f, -80f);
		Button soundCloud = Make.Btn("Button_soundCloud", canvas, "soundcloud", 0f, -130f, bh.Click_SoundCloud);
		soundCloud.gameObject.AddComponent<Fade>().time_delay = 0.2f;
		th.getSoundTrack = Make.Txt("Text_getSoundTrack", soundCloud.gameObject, string.Empty, 0f, -154f);
		th.version = Make.Txt("Text_version", canvas, string.Empty, 0f, -260f);
		foreach (Text t in new Text[] { th.artAndDesign, th.programming, th.musicBy, th.getSoundTrack, th.version })
			t.gameObject.AddComponent<Fade>().time_delay = 0.1f;

		bh.buttons = new Button[] { back, sound, music, restore, soundCloud };

		SpriteRenderer cloud = Make.Spr("Cloud", canvas, "cloud", 0f, 170f);
		Make.Circle(cloud.gameObject, 40f);
		Anim_Cloud ac = cloud.gameObject.AddComponent<Anim_Cloud>();
		ac.rotateTo = new Vector3(0f, 0f, 10f);
		ac.time_delay = 0.5f;
	}

	/// <summary>A sound (isSound) or music on/off toggle: its button's image and an icon under it.</summary>
	static Button Toggle(string name, GameObject parent, string sprite, float x, bool isSound)
	{
		Button b = Make.Btn(name, parent, sprite, x, 120f, null);
		StateONOFF s = b.gameObject.AddComponent<StateONOFF>();
		s.isSound = isSound;
		s.images = new Image[] { b.GetComponent<Image>(), Make.Img("IC_" + name.Substring(7), b.gameObject, "onoff", x, 96f) };
		b.onClick.AddListener(s.ClikesChangeStatus);
		return b;
	}
}
