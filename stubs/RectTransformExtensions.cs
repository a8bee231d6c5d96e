// Stand-in for the RectTransform SetWidth/SetHeight extension helpers, over sizeDelta.
using UnityEngine;

public static class RectTransformExtensions
{
	public static void SetWidth(this RectTransform rt, float width)
	{
		rt.sizeDelta = new Vector2(width, rt.sizeDelta.y);
	}

	public static void SetHeight(this RectTransform rt, float height)
	{
		rt.sizeDelta = new Vector2(rt.sizeDelta.x, height);
	}
}
