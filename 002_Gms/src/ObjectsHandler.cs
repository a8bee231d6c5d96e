/*
 * The game scene's registry: the objects, colliders and sprite that the scene's scripts reach
 * through the static ObjectsHandler.objects, set in Awake. RemoveHandFinder hides the hand that
 * points at the finder button.
 */
using UnityEngine;

public class ObjectsHandler : MonoBehaviour {

	public static ObjectsHandler objects;

	public GameObject Camera_main;
	public GameObject ChangeContainer;
	public GameObject Grid;
	public GameObject Piece;
	public GameObject Points;
	public GameObject Rings;
	public GameObject comboGO;
	public GameObject dialogStore;
	public GameObject dialogTut;
	public GameObject dialog_LevelUP;
	public GameObject dialog_Pause;
	public GameObject google_Ach;
	public GameObject handFind;
	public GameObject nextPieceGO;
	public GameObject rewarded50;
	public GameObject tutorialHand_OUT;
	public GameObject tutorial_dialogBT;

	public CircleCollider2D collider_grid;
	public CircleCollider2D collider_piece;
	public CircleCollider2D collider_grid_space;

	// Sprite degli slot pieni
	public Sprite sprite_dot;

	void Awake () {
		objects = this;
	}

	public void RemoveHandFinder () {
		if (handFind.activeSelf)
			handFind.SetActive (false);
	}
}
