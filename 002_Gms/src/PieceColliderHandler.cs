/*
 * Tracks which grid slot the dragged piece's circle collider is over and whether that grid accepts
 * the piece's active cells. Entering a slot sets currentMatrix and pulses the elements, leaving it
 * clears the target and stops the pulse, and Update clears the target once the collider is
 * disabled. On release, Piece calls TryFillMatrix, which either fills the targeted grid and
 * requests a new piece or plays the miss sound and returns the piece to center.
 */
using UnityEngine;

public class PieceColliderHandler : MonoBehaviour {

	public GameObject currentMatrix;  // Matriz para invadar
	public GameObject piece;

	CircleCollider2D coll;


	// Use this for initialization
	void Start () {
		coll = GetComponent<CircleCollider2D> ();
		currentMatrix = null;
	}

	// Update is called once per frame
	void Update () {
		// Clears the target whenever the collider is disabled, as happens between pieces.
		if (currentMatrix != null && !coll.enabled) {
			currentMatrix = null;
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "slot") {
			// Grids whose matrixOfGO holds three entries accept only indexes 14, 8 and 26, and
			// even then only if CanReciveDraggedPiece agrees; every other piece gets no target
			// there.
			if(other.gameObject.GetComponent<Slot> ().matrix.GetComponent<NineXNineGrid> ().matrixOfGO.Count == 3 ){
				if (piece.GetComponent<Piece> ().IndexToGet == 14) {
					if (other.gameObject.GetComponent<Slot> ().matrix.GetComponent<NineXNineGrid> ().CanReciveDraggedPiece (piece.GetComponent<Piece> ().list_indexActive)) {
						currentMatrix = other.gameObject.GetComponent<Slot> ().matrix;
					} else {
						currentMatrix = null;
					}
				}
				else if (piece.GetComponent<Piece> ().indexToGet == 8) {
					if (other.gameObject.GetComponent<Slot> ().matrix.GetComponent<NineXNineGrid> ().CanReciveDraggedPiece (piece.GetComponent<Piece> ().list_indexActive)) {
						currentMatrix = other.gameObject.GetComponent<Slot> ().matrix;
					} else {
						currentMatrix = null;
					}
				}
				else if (piece.GetComponent<Piece> ().indexToGet == 26) {
					if (other.gameObject.GetComponent<Slot> ().matrix.GetComponent<NineXNineGrid> ().CanReciveDraggedPiece (piece.GetComponent<Piece> ().list_indexActive)) {
						currentMatrix = other.gameObject.GetComponent<Slot> ().matrix;
					} else {
						currentMatrix = null;
					}
				}
				else {
					currentMatrix = null;
				}
			}
			else {
				if (other.gameObject.GetComponent<Slot> ().matrix.GetComponent<NineXNineGrid> ().CanReciveDraggedPiece (piece.GetComponent<Piece>().list_indexActive)) {
					currentMatrix = other.gameObject.GetComponent<Slot> ().matrix;
				} else {
					currentMatrix = null;
				}
			}

			if (currentMatrix != null) {
				foreach (GameObject g in GetComponentInParent<Piece>().list_elements) {
					g.GetComponent<PieceElement> ().Pulse ();
				}
			}
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		// Leaving a slot that is not the current target keeps the target, so overlapping slots do
		// not cancel each other.
		if (other.gameObject.tag == "slot" && (currentMatrix == null || other.gameObject.GetComponent<Slot> ().matrix == currentMatrix)) {
			currentMatrix = null;
			foreach (GameObject g in GetComponentInParent<Piece>().list_elements) {
				g.GetComponent<PieceElement> ().StopPulse ();
			}
		}
	}
	 			


	/// <summary>
	/// Fills only when the piece has left the center and a target exists; in the tutorial the fill
	/// also advances the step before the new piece is generated.
	/// </summary>
	public void TryFillMatrix() {
		if (!GetComponentInParent<Piece> ().isMovingInTheCenter) {

			if (currentMatrix != null) {
				currentMatrix.GetComponent<NineXNineGrid> ().FillWithPiece (GetComponentInParent<Piece> ().list_indexActive, piece);
				Play_sound_drop ();

				// tutorial
				if (GameManager.Instance.isTutorial) {
					GameManager.Instance.addTutorialStep ();
				}
				piece.GetComponent<Piece>().GenerateNewPiece (); // Pede para jgd gerar nova peça
			} else {
				Play_sound_missed ();
				piece.GetComponent<Piece> ().ResumeStarLocalPiecesPosition ();
			}
		} else {
			Play_sound_missed ();
			piece.GetComponent<Piece> ().ResumeStarLocalPiecesPosition ();			
		}
	}


    private void Play_sound_drop() {
        SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_piece_dropped);

    }

    private void Play_sound_missed() {
        SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_piece_misplaced);

    }

}
