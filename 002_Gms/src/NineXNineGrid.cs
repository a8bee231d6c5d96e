/*
 * The matrix anchored at one slot, on that slot's own GameObject (Slot.matrix leads to it):
 * matrixOfGO[j] is the slot of ring r + j/3 and column k + j%3 for the anchor (r, k), for as many
 * rings as there are (9 slots up to ring 3, 6 on ring 4, 3 on ring 5). A piece dropped here has
 * its collider's element on the anchor, so its element i falls on matrixOfGO[i - e]. This is the
 * one place that says whether a piece fits: every slot under it must exist and be empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class NineXNineGrid : MonoBehaviour {

	public List<GameObject> matrixOfGO = new List<GameObject> ();

	public bool CanReciveDraggedPiece (List<int> activeIndexes) {
		return GetSlotsToFill (activeIndexes, null) != null;
	}

	public void FillWithPiece (List<int> activeIndexes, GameObject piece) {
		List<GameObject> slots = GetSlotsToFill (activeIndexes, null);
		if (slots == null)
			return;

		foreach (GameObject g in slots) {
			g.GetComponent<Slot> ().FillIt (piece.GetComponent<Piece> ().currentColor, ObjectsHandler.objects.sprite_dot);
		}
	}

	/// <summary>
	/// The slots the piece's active elements would fill with this anchor, or null when one of them
	/// is off the grid, filled, or among taken (slots counted as filled; may be null).
	/// </summary>
	public List<GameObject> GetSlotsToFill (List<int> activeIndexes, List<GameObject> taken) {
		if (activeIndexes.Count == 0)
			return null;

		int e = ColliderElement (activeIndexes);
		List<GameObject> slots = new List<GameObject> ();
		foreach (int i in activeIndexes) {
			int j = i - e;
			if (j < 0 || j >= matrixOfGO.Count)
				return null;
			if (matrixOfGO [j].GetComponent<Slot> ().IsFilled || (taken != null && taken.Contains (matrixOfGO [j])))
				return null;
			slots.Add (matrixOfGO [j]);
		}
		return slots;
	}

	// L'elemento seguito dal collider del pezzo (Piece.MoveVertical): il primo quando il pezzo ha
	// solo la riga di mezzo (4 per il 14, 3 per l'8 e il 26), altrimenti lo 0
	private static int ColliderElement (List<int> activeIndexes) {
		if (activeIndexes.TrueForAll (i => i >= 3 && i <= 5))
			return activeIndexes [0];
		return 0;
	}
}
