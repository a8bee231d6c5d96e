/*
 * The game scene's prefabs, as Resources.Load finds them: the board's slot (Row.CreateRow makes 72 of
 * them) and the piece's element (Piece makes 9 under its "elements").
 */
using UnityEngine;

public static class Prefabs
{
	public static void Register()
	{
		EngineHost.RegisterPrefab("Prefabs/GO_slot", MakeSlot);
		EngineHost.RegisterPrefab("Prefabs/piece_element", MakePieceElement);
	}

	/// <summary>
	/// A slot: its renderer and trigger start disabled (InitializeSlot shows it, the matrices enable the
	/// trigger). Radius 4 with the piece's trigger (2): they meet within 6 of the slot, and the 8 between
	/// two rings' windows is more than a drag's step, so the trigger leaves one slot before it meets the next.
	/// The "Segments" child holds the arcs to the neighbours, behind the slot.
	/// </summary>
	static GameObject MakeSlot()
	{
		SpriteRenderer sr = Make.Spr("GO_slot", null, "o_empty");
		GameObject go = sr.gameObject;
		go.tag = "slot";
		sr.enabled = false;
		Slot slot = go.AddComponent<Slot>();
		slot.spriteEmpty = sr.sprite;
		slot.spriteEmptyZone = Make.Sprite("z_dropZone");
		Make.Circle(go, 4f, true).enabled = false;

		GameObject seg = Make.Obj("Segments", go, 0f, 0f, 1f);
		Segments s = seg.AddComponent<Segments>();
		s.right = Make.Spr("right", seg, null, 10f, 0f, 1f);
		s.left = Make.Spr("left", seg, null, -10f, 0f, 1f);
		s.sprites_rings = new Sprite[6];
		for (int r = 0; r < 6; r++)
			s.sprites_rings[r] = Make.Sprite("-arc_ring" + r);
		return go;
	}

	/// <summary>A piece element: its sprite and its shadow (just behind it) both hidden until the piece shows them.</summary>
	static GameObject MakePieceElement()
	{
		SpriteRenderer sr = Make.Spr("piece_element", null, "piece");
		sr.enabled = false;
		PieceElement pe = sr.gameObject.AddComponent<PieceElement>();
		pe.sP = sr;
		pe.shadow = Make.Spr("shadow", sr.gameObject, "shadow", 0f, 0f, 0.5f);
		pe.shadow.enabled = false;
		return sr.gameObject;
	}
}
