/*
 * On the Grid: once the grid's 72 slots stand, it anchors a NineXNineGrid on every slot, sends the
 * Piece its first piece and marks the game as running. It answers where a piece fits by asking
 * the matrices: IsPiecePlaceble finds the current piece's solution for the Grid (the finder and
 * the next-piece help use it), ends the game outside the tutorial when the piece fits nowhere in
 * any of its orientations, then updates the swap dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class NineXNineGrids : MonoBehaviour {

	private Grid grid;
	private List<NineXNineGrid> matrices = new List<NineXNineGrid> ();
	private bool isBuilt;

	// Primo indice di ogni tipo di pezzo in Constants.list_list_indexActive (Piece.GetRotatedPiece
	// ruota dentro il tipo), piu' la fine della lista
	private static int[] firstIndexOfType = { 0, 4, 8, 10, 14, 15, 19, 21, 23, 24, 26, 28 };

	void Start () {
		grid = GetComponentInParent<Grid> ();
		isBuilt = false;
	}

	void Update () {
		// Solo la prima volta, quando la griglia e' completa (gli Start degli slot sono gia' passati)
		if (!isBuilt && grid.IsGridFilled) {
			isBuilt = true;
			BuildMatrices ();

			ObjectsHandler.objects.Piece.SendMessage ("GenerateAllElements", false);
			GameManager.Instance.SendMessage ("SetIsGameRunning", true);
		}
	}

	private void BuildMatrices () {
		for (int r = 0; r < 6; r++) {
			for (int k = 0; k < 12; k++) {
				GameObject anchor = GetSlot (r, k);
				NineXNineGrid m = anchor.AddComponent<NineXNineGrid> ();
				for (int j = 0; j < 9 && r + j / 3 < 6; j++) {
					m.matrixOfGO.Add (GetSlot (r + j / 3, (k + j % 3) % 12));
				}
				anchor.GetComponent<Slot> ().SetColliderEnable (anchor);
				matrices.Add (m);
			}
		}
	}

	private GameObject GetSlot (int row, int col) {
		return grid.rows [row].GetComponent<Row> ().GameObjectInROW (col);
	}

	public void IsPiecePlaceble (bool isToFindSolution) {
		CheckPiece (isToFindSolution, true);
	}

	public void IsPiecePlacebleNoChangeNext (bool isToFindSolution) {
		CheckPiece (isToFindSolution, false);
	}

	public bool IsPieceChangable (List<int> activeIndexes) {
		return FindMatrix (activeIndexes, null) != null;
	}

	public bool IsNextPieceAvailable (List<int> activeIndexes, GameObject matrixSolution) {
		// Gli slot che il pezzo attuale riempie nella soluzione contano come pieni
		List<GameObject> taken = matrixSolution.GetComponent<NineXNineGrid> ().GetSlotsToFill (CurrentPiece ().list_indexActive, null);
		return FindMatrix (activeIndexes, taken) != null;
	}

	// Piece chiede il controllo 0.5 s dopo il nuovo pezzo, quando gli anelli completati (Slot.EmptyIt,
	// chiamato prima con lo stesso ritardo) sono gia' vuoti
	private void CheckPiece (bool isToFindSolution, bool isToUpdateNextPiece) {
		Piece piece = CurrentPiece ();
		NineXNineGrid solution = FindMatrix (piece.list_indexActive, null);
		if (solution != null && isToFindSolution) {
			grid.AddToSolution (solution.GetSlotsToFill (piece.list_indexActive, null), solution.gameObject);
		}

		if (solution == null && !GameManager.Instance.isTutorial && !FitsInAnyOrientation (piece.IndexToGet)) {
			GameManager.Instance.SendMessage ("GameOver");
		}

		if (isToUpdateNextPiece) {
			ObjectsHandler.objects.ChangeContainer.GetComponent<ChangeContainer> ().CheckAvailablesChangePieces ();
		} else {
			ObjectsHandler.objects.ChangeContainer.GetComponent<ChangeContainer> ().CheckAvailablesAfterClickChange ();
		}
	}

	private bool FitsInAnyOrientation (int index) {
		int type = 0;
		while (firstIndexOfType [type + 1] <= index) {
			type++;
		}
		for (int i = firstIndexOfType [type]; i < firstIndexOfType [type + 1]; i++) {
			if (FindMatrix (Constants.list_list_indexActive [i], null) != null)
				return true;
		}
		return false;
	}

	// La prima matrice in cui il pezzo entra, o null
	private NineXNineGrid FindMatrix (List<int> activeIndexes, List<GameObject> taken) {
		foreach (NineXNineGrid m in matrices) {
			if (m.GetSlotsToFill (activeIndexes, taken) != null)
				return m;
		}
		return null;
	}

	private Piece CurrentPiece () {
		return ObjectsHandler.objects.Piece.GetComponent<Piece> ();
	}
}
