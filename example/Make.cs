/*
 * The host's scene-building helpers: what the engine's scene and prefab files would hold, written as code.
 * Positions are world units (one a pixel, (0,0) at the screen's centre).
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Make
{
	/// <summary>A GameObject under parent (or at the root) at world position (x, y, z).</summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A GameObject with a RectTransform under parent at world position (x, y, z).</summary>
	public static GameObject RectObj(string name, GameObject parent, float x, float y, float z = 0f)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent.transform, false);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>The scene's "Camera".</summary>
	public static Camera Camera()
	{
		GameObject cam = Obj("Camera", null, 0f, 0f, -10f);
		cam.tag = "MainCamera";
		return cam.AddComponent<Camera>();
	}

	/// <summary>Puts t and everything under it at world depth z.</summary>
	public static void SetZ(Transform t, float z)
	{
		t.position = new Vector3(t.position.x, t.position.y, z);
		foreach (Transform c in t)
			SetZ(c, z);
	}

	/// <summary>A blank placeholder sprite: the screen shows its name's first character.</summary>
	public static Sprite Sprite(string name)
	{
		Sprite s = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		s.name = name;
		return s;
	}

	public static Image Img(string name, GameObject parent, string sprite, float x = 0f, float y = 0f, float z = 0f)
	{
		Image im = Obj(name, parent, x, y, z).AddComponent<Image>();
		im.sprite = sprite == null ? null : Sprite(sprite);
		return im;
	}

	public static SpriteRenderer Spr(string name, GameObject parent, string sprite, float x = 0f, float y = 0f, float z = 0f)
	{
		SpriteRenderer sr = Obj(name, parent, x, y, z).AddComponent<SpriteRenderer>();
		sr.sprite = sprite == null ? null : Sprite(sprite);
		return sr;
	}

	public static Text Txt(string name, GameObject parent, string text, float x = 0f, float y = 0f)
	{
		Text t = Obj(name, parent, x, y).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>A button with an image, an Animator and its click sound, its onClick running click.</summary>
	public static Button Btn(string name, GameObject parent, string sprite, float x, float y, UnityAction click)
	{
		Image im = Img(name, parent, sprite, x, y);
		im.gameObject.AddComponent<Animator>();
		Button b = im.gameObject.AddComponent<Button>();
		im.gameObject.AddComponent<ClickSound>();
		if (click != null)
			b.onClick.AddListener(click);
		return b;
	}

	public static CircleCollider2D Circle(GameObject go, float radius, bool trigger = false)
	{
		CircleCollider2D c = go.AddComponent<CircleCollider2D>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>An Animator whose placeholder clip lasts length seconds and then sends endEvent.</summary>
	public static Animator Anim(GameObject go, float length = 1f, string endEvent = null, bool enabled = true)
	{
		Animator a = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
		a.clipLength = length;
		a.endEvent = endEvent;
		a.enabled = enabled;
		return a;
	}

	/// <summary>The player's level: "Text_level" and the progress bar "Text_progress_bar" (11 sprites) at height y.</summary>
	public static Level Level(GameObject parent, float y)
	{
		GameObject level = Obj("Level", parent, 0f, y);
		Level l = level.AddComponent<Level>();
		Txt("Text_level", level, string.Empty, -120f, y);
		Image bar = Img("Text_progress_bar", level, "bar_0", 0f, y);
		ProgressBar pb = bar.gameObject.AddComponent<ProgressBar>();
		for (int i = 0; i <= 10; i++)
			pb.barStatus.Add(Sprite("bar_" + i));
		bar.sprite = pb.barStatus[0];
		return l;
	}
}
