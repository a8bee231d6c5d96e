/*
 * The two arcs of a slot, on its child "Segments": right leads to the next slot of the ring
 * (clockwise), left to the previous one. SetSprite gives both the arc of the slot's ring and turns
 * them along the ring at the slot's column. Row lights an arc in the slot's color while both
 * slots it joins are filled (ActiveSegment) and turns it off when one is emptied (DeactiveSegment).
 */
using UnityEngine;

public class Segments : MonoBehaviour {

	public SpriteRenderer right;
	public SpriteRenderer left;

	// Un arco per anello (0 - 5)
	public Sprite[] sprites_rings;

	void Awake () {
		right.enabled = false;
		left.enabled = false;
	}

	public void SetSprite (int row, int col) {
		right.sprite = sprites_rings [row];
		left.sprite = sprites_rings [row];
		// La colonna col sta a 30*col gradi in senso orario dall'alto
		transform.localRotation = Quaternion.Euler (0f, 0f, -30f * col);
	}

	public void ActiveSegment (Color c, int ZerorightOneLeft) {
		SpriteRenderer sr = GetSegment (ZerorightOneLeft);
		sr.color = c;
		sr.enabled = true;
	}

	public void DeactiveSegment (int ZerorightOneLeft) {
		GetSegment (ZerorightOneLeft).enabled = false;
	}

	private SpriteRenderer GetSegment (int ZerorightOneLeft) {
		if (ZerorightOneLeft == 0)
			return right;
		return left;
	}
}
