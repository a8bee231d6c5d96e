/*
 * Drives the player's current piece. Nine pooled element objects form a 3x3 layout, and a table
 * entry chosen by indexToGet decides which of them are active. A touch that lands on the piece
 * collider either rotates the piece with a short tap or drags it. While the piece is dragged,
 * MoveVertical bends the layout into arcs around the origin and moves the drop collider, and on
 * release the collider's handler decides whether the piece fills a grid. New pieces come from the
 * next-piece preview, a saved game or a random type, and most choices are reported to GameManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class Piece : MonoBehaviour {
	/// <summary>
	/// Pool of nine element objects indexed 0–8, three per row; GenerateAllElements creates them
	/// once and later calls reuse them.
	/// </summary>
	public List<GameObject> list_elements;
	/// <summary>
	/// Element indexes shown for the current piece, copied from
	/// Constants.list_list_indexActive[indexToGet].
	/// </summary>
	public List<int> list_indexActive;

	/// <summary>
	/// Distance from the origin that element 1 (or element 7 below center) must pass before
	/// MoveVertical bends the layout; inside it the piece counts as still centered.
	/// </summary>
	public float elemet_limit = 30f;
	public float sensibility = 0.5f;

	/// <summary>
	/// Shape-and-rotation index from 0 to 27; each piece type owns a run of consecutive values (see
	/// ReturnIndex), and GetRotatedPiece cycles within that run.
	/// </summary>
	public int indexToGet;

	public GameObject grid;

	public Color currentColor;

	public bool isDragging;

	public GameObject elements;

	Vector3 draggedPos;
	Vector2 pos1;
	Vector2 pos2;
	RaycastHit2D hit;
	public Vector3 moveVector;

	bool isAClick;
	/// <summary>
	/// True while the piece has not been pulled past elemet_limit; on release it then returns to
	/// center instead of trying to fill a grid.
	/// </summary>
	public bool isMovingInTheCenter;

	public GameObject NextPiece;

	/// <summary>
	/// Highest y a dragged piece may reach; TOUCH_DRAG adds 20 for indexes 14, 8 and 26.
	/// </summary>
	public float boundY;
	public bool canChangePiece;

	public bool useMouse;

	float deltaX;
	float deltaY;
	private float offset;

	private int currentType;
	private bool isRestoredPiece;

	private bool isShowingShadows;
	float durationTouch;  // see Update, this is to not let a single click to move the pieces

	public float timerSamePiece;       // Case the player not play for a while, show hand find
	private float timeLimitHand = 10f; // Max time to wait to show hand find
	public bool isToCountTimer;        // show or not the hand find

	bool test_pieces;  // to test giving an index

	public bool isTouched;   // bool to verify if the player is using the touch



	private int count;
	/// <summary>
	/// Times the hint hand has been shown, persisted under handFinderTimes; the timer only runs
	/// while this is below 3.
	/// </summary>
	int storeHandFindShown;   // Max of times



	void Start () {
		storeHandFindShown =PlayerPrefs.GetInt ("handFinderTimes", 0);
		isToCountTimer = false;      // to count to show the solver hand


		count = 0;



		// bool test the colliders and touches
		isTouched = false;  // there is a bug when you touch two times

		durationTouch = 0f;

		isShowingShadows = false;

		isRestoredPiece = false;
		canChangePiece = false;
		isMovingInTheCenter = true;
		isDragging = false;
		moveVector = Vector3.zero;

		// Keeps the current indexToGet when test_pieces is set.
		if (!test_pieces)
			indexToGet = 0;

		currentColor = Color.white;
		// Fresh empty pool, so the first GenerateAllElements call instantiates the nine elements.
		list_elements = new List<GameObject> ();
		list_indexActive = new List<int> ();

	}


	void Update ()  {
		// count timer for animation

		if (isToCountTimer && !GameManager.Instance.isTutorial && storeHandFindShown < 3) {
			timerSamePiece += Time.deltaTime;

			if (timerSamePiece >= timeLimitHand) {
				timerSamePiece = 0f;
				isToCountTimer = false;

				ObjectsHandler.objects.handFind.SetActive(true);
				storeHandFindShown++;
				PlayerPrefs.SetInt ("handFinderTimes", storeHandFindShown);

			}
		}


		if (Input.touchCount > 0) {
			Touch myTouch = Input.GetTouch (0);
			TouchPhase phase = myTouch.phase;

			// Find if the finger is above the collider
			Vector3 touchPosition = ObjectsHandler.objects.Camera_main.GetComponent<Camera> ().ScreenToWorldPoint (myTouch.position);
			RaycastHit2D hit = Physics2D.Raycast (touchPosition, Vector2.zero);
			if (hit.collider != null) {
				
				if (hit.collider == ObjectsHandler.objects.collider_piece && !isTouched) {
					isTouched = true;
					Debug.Log ("I'm hitting " + hit.collider.gameObject.name);
				}
			}

			// after the first touch hits the piece already is set the isTouched to true, to do not set it to true every Update
			if (isTouched) {
				if (phase == TouchPhase.Began) {
					durationTouch = 0f;
					TOUCH_BEGAN ();


				} else if (phase == TouchPhase.Moved) {
					durationTouch += Time.deltaTime;

					// Moves are ignored until their summed time reaches five times the current
					// frame time, about five moved frames at a steady frame rate, so a slightly
					// jittery tap still counts as a click.
					if (durationTouch < Time.deltaTime * 5f) {  // the time wait even if touch the screen
						isDragging = false;
						return;
					} else {
						SetShadowsState (true);
						TOUCH_DRAG (myTouch.position);
						Debug.Log ("MOVED = " + isDragging);
					}
				} else if (phase == TouchPhase.Ended) {  // Checking if the touch ends outside the trigger to resume the pieces to start position
					SetShadowsState (false);

					// A single tap that never began dragging rotates the piece; anything else is a
					// drop attempt.
					if (myTouch.tapCount == 1 && !isDragging)
						TOUCH_END_click ();
					else
						TOUCH_END_release ();

					isDragging = false;
					isMovingInTheCenter = true;

					if (GameManager.Instance.isTutorial) {
						if (GameManager.Instance.tutorial_step == 1 || GameManager.Instance.tutorial_step == 2 || GameManager.Instance.tutorial_step == 3 || GameManager.Instance.tutorial_step == 4)
							Tutorial_Hand_OUT (true);
					} else {
						// In the tutorial the grid collider disabled by TOUCH_BEGAN is not
						// re-enabled here.
						ObjectsHandler.objects.collider_grid.enabled = true; // if it's not in the tutorial, always set to true
					}

                    // bool test isTouched
                    isTouched = false;
					durationTouch = 0f;

                } else if (phase == TouchPhase.Canceled) {
					SetShadowsState (false);

					if (myTouch.tapCount == 1 && !isDragging)
						TOUCH_END_click ();
					else
						TOUCH_END_release ();

					isDragging = false;
					isMovingInTheCenter = true;

					if (GameManager.Instance.isTutorial) {
						if (GameManager.Instance.tutorial_step == 1 || GameManager.Instance.tutorial_step == 2 || GameManager.Instance.tutorial_step == 3 || GameManager.Instance.tutorial_step == 4)
							Tutorial_Hand_OUT (true);
					} else {
						ObjectsHandler.objects.collider_grid.enabled = true; // if it's not in the tutorial, always set to true
					}

					// bool test isTouched
					isTouched = false;     // to be able to touch another piece
					durationTouch = 0f;    // to not jump

                }
            }
		}
	}


	/// <summary>
	/// Starts a touch on the piece. It advances tutorial step 6, hides the tutorial hand on steps
	/// 0, 1 and 3, clears the drag state and disables the grid collider until the touch ends.
	/// </summary>
	void TOUCH_BEGAN() {
		if (GameManager.Instance.isTutorial) {
			if (GameManager.Instance.tutorial_step == 6) {
				GameManager.Instance.addTutorialStep ();
			}
			if (GameManager.Instance.tutorial_step == 1 || GameManager.Instance.tutorial_step == 0 || GameManager.Instance.tutorial_step == 3) {
				Tutorial_Hand_OUT (false);
			}
		}

		isDragging = false;
		SetShadowsState (false);
		ObjectsHandler.objects.collider_grid.enabled = false;
	}




	void TOUCH_DRAG(Vector3 touchV) {
		// Tutorial step 0 accepts only a tap, so drags are ignored.
		if ((GameManager.Instance.isTutorial && GameManager.Instance.tutorial_step == 0)) {
			return;
		}

		isDragging = true;
		SetShadowsState (true);
		moveVector = new Vector3 (touchV.x, touchV.y, -1);
		moveVector = ObjectsHandler.objects.Camera_main.GetComponent<Camera> ().ScreenToWorldPoint (moveVector);
		// The piece floats 40 world units above the finger and is locked to x = 0, so it slides
		// only along the vertical axis.
		offset = 40f;
		moveVector.y += offset;
		moveVector.x = 0;
		moveVector.z = -1;

		float boundY_temp = boundY;  // to make the first piece be able to go a little more up
		if (indexToGet == 14 || indexToGet == 8 || indexToGet == 26) {//pieces -----
			boundY_temp = boundY + 20f;
		}

		// Clamps y to the range 0 to boundY_temp; for example, boundY 100 with index 8 allows y up
		// to 120.
		if (moveVector.y >= boundY_temp)
			moveVector.y = boundY_temp;
		else if (moveVector.y <= 0)
			moveVector.y = 0;

		elements.GetComponent<AnimationElement> ().SetPosition (moveVector);

		// The container's resulting y becomes the radius for the arc layout.
		MoveVertical (elements.transform.position.y);
	}




	/// <summary>
	/// Tap handling rotates the piece. In tutorial steps after 0 the tap only sends the piece back
	/// to center, and at step 0 the rotation also advances the tutorial.
	/// </summary>
	void TOUCH_END_click() {
		if (GameManager.Instance.isTutorial) {
			if (GameManager.Instance.tutorial_step == 0) {
				ClickOnPiece();
				GameManager.Instance.addTutorialStep ();
			} else {
				ResumeStarLocalPiecesPosition ();
			}
		} else {
			ClickOnPiece();
		}
	}

	/// <summary>
	/// Drop handling: a piece pulled past the center threshold asks its collider handler to fill
	/// the targeted grid, and otherwise it returns to center. Counter_RowsFilled then picks the
	/// combo message: 2 sends Combo, 3 sends SuperCombo, and any other count sends ResetCounter.
	/// </summary>
	void TOUCH_END_release() {
        StopIfPulsing();
        if (!isMovingInTheCenter) {
			isDragging = false;
			elements.GetComponentInChildren<PieceColliderHandler> ().TryFillMatrix ();
		} else
			ResumeStarLocalPiecesPosition ();

		// combo sounds
		if (ObjectsHandler.objects.comboGO.GetComponent<Combo_Handler> ().Counter_RowsFilled == 2) {
			ObjectsHandler.objects.comboGO.SendMessage ("Combo");
		} else if (ObjectsHandler.objects.comboGO.GetComponent<Combo_Handler> ().Counter_RowsFilled == 3) {
			ObjectsHandler.objects.comboGO.SendMessage ("SuperCombo");
		} else {
			ObjectsHandler.objects.comboGO.SendMessage ("ResetCounter");
		}
	}


	private void StopIfPulsing() {
		foreach (GameObject g in list_elements) {
			g.GetComponent<PieceElement> ().StopPulse ();
		}
	}

	/// <summary>
	/// Builds the current piece. It re-arms the idle-hint timer and picks the index via SetElement.
	/// It then either reuses the nine pooled elements, deactivating and resetting each one first,
	/// or, when the pool does not hold nine, instantiates them from Prefabs/piece_element, names
	/// them 0–8 and parents them to elements. Only indexes listed in list_indexActive are
	/// activated.
	/// </summary>
	void GenerateAllElements(bool isToGetFromNextPiece) {
		ObjectsHandler.objects.RemoveHandFinder ();

		// Hand find timer = when a player is not playing for a while, the hand find will be shown
		if (storeHandFindShown < 3 && !GameManager.Instance.isTutorial) {
			isToCountTimer = true;
			timerSamePiece = 0f;
		}

		SetElement (isToGetFromNextPiece);

		if (list_elements.Count == 9) {
			for (int i = 0; i < 9; i++) {
				list_elements [i].GetComponent<PieceElement> ().DeActive ();
				list_elements [i].GetComponent<PieceElement> ().SetStartPosition ();
				if (list_indexActive.Contains (i)) {
					list_elements [i].GetComponent<PieceElement> ().SetActive (indexToGet);
				}
			}
		} else {
			for (int i = 0; i < 9; i++) {
				list_elements.Add (Instantiate (Resources.Load ("Prefabs/piece_element", typeof(GameObject))) as GameObject);
				list_elements[i].name = i.ToString();
				list_elements [i].transform.parent = elements.transform;
				list_elements [i].GetComponent<PieceElement> ().SetStartPosition ();
				if (list_indexActive.Contains (i)) {
					list_elements [i].GetComponent<PieceElement> ().SetActive (indexToGet);
				}
			}
		}
		canChangePiece = false;
		Invoke ("CheckIfNewPieceIsAddable", 0.5f);  // check if new piece can be added without asking to update next piece
	}

	public void CheckIfNewPieceIsAddable() {
		grid.GetComponentInChildren<NineXNineGrids>().IsPiecePlaceble(true);
	}


	/// <summary>
	/// Chooses type and index in priority order. Test mode keeps indexToGet. A request from the
	/// preview copies the preview's type and index. Tutorial step 0 forces type 2, index 9. The
	/// first non-restored call restores the saved piece, or rolls a random one when Data_type_piece
	/// is 100. Every later call rolls randomly.
	/// </summary>
	void SetElement(bool isToGetNextPiece) {
		grid.GetComponent<Grid> ().ClearSolution ();

		if (list_indexActive == null) {
			list_indexActive = new List<int>();
		} else if (list_indexActive.Count > 0) {
			list_indexActive.Clear ();
		}

		if (test_pieces) { 
		} else if (isToGetNextPiece) {
			currentType = NextPiece.GetComponent<NextPiece1> ().pieceType;
			indexToGet = NextPiece.GetComponent<NextPiece1> ().PieceIndex;
			if (!GameManager.Instance.isTutorial) {
				GameManager.Instance.SendMessage ("Set_Piece_type", currentType);
				GameManager.Instance.SendMessage ("Set_Piece_index", indexToGet);
			}
		} else if (GameManager.Instance.isTutorial && GameManager.Instance.tutorial_step == 0) {
			currentType = 2;
			indexToGet = 9;
		} else if (!isRestoredPiece) {
			if (GameManager.Instance.Data_type_piece == 100) {
				// The integer Random.Range excludes its maximum, so types run from 0 to 10.
				currentType = Random.Range (0, 11);
				indexToGet = ReturnIndex (currentType);
				GameManager.Instance.SendMessage ("Set_Piece_type", currentType);
				GameManager.Instance.SendMessage ("Set_Piece_index", indexToGet);
			} else {
				currentType = GameManager.Instance.Data_type_piece;
				indexToGet = GameManager.Instance.Data_indexToUse_piece;
			}
			isRestoredPiece = true;
		}
		else {
			currentType = Random.Range (0, 11);
			indexToGet = ReturnIndex (currentType);
			GameManager.Instance.SendMessage ("Set_Piece_type", currentType);
			GameManager.Instance.SendMessage ("Set_Piece_index", indexToGet);
		}

		// Copying keeps later changes from touching the shared Constants table.
		list_indexActive = new List<int> (Constants.list_list_indexActive [indexToGet]);
	}

	/// <summary>
	/// Swaps the current piece for the given index and type, or does nothing if the index already
	/// matches. The swap sends RemoveCoins to Rings and re-checks placement without refreshing the
	/// next piece.
	/// </summary>
	public void ChangePiece(int _indexToGet, int type) {
		// não deixar trocar se for a msm peça
		if (indexToGet == _indexToGet) {
			return;
		}
		grid.GetComponent<Grid> ().ClearSolution ();
		canChangePiece = false;
		if (list_indexActive == null) {
			list_indexActive = new List<int> ();
		} else if (list_indexActive.Count > 0) {
			list_indexActive.Clear ();
		}
		indexToGet = _indexToGet;
		list_indexActive = new List<int> (Constants.list_list_indexActive[indexToGet]); // get fixed indexes set

		for (int i = 0; i < 9; i++) {
			list_elements [i].GetComponent<PieceElement> ().DeActive ();
			list_elements [i].GetComponent<PieceElement> ().SetStartPosition ();
			if (list_indexActive.Contains (i)) {
				list_elements [i].GetComponent<PieceElement> ().SetActive (indexToGet);
			}
		}
		canChangePiece = false;

		ObjectsHandler.objects.Rings.SendMessage ("RemoveCoins", true);

		currentType = type;
		if (!GameManager.Instance.isTutorial) {
			GameManager.Instance.SendMessage ("Set_Piece_type", currentType);
			GameManager.Instance.SendMessage ("Set_Piece_index", indexToGet);
		}

		Invoke ("CheckIfNewPieceIsAddable_ButNotUpdateNextPiece", 0.5f);  // check if new piece can be added without asking to update next piece
	}

	void CheckIfNewPieceIsAddable_ButNotUpdateNextPiece() {
		// The second parameter is to not update the next piece
		grid.GetComponentInChildren<NineXNineGrids>().IsPiecePlacebleNoChangeNext(true);
	}


	/// <summary>
	/// Bends the elements into three concentric arcs around the origin. Above center, each row gets
	/// angles 330°, 0° and 30° (indexAngle 11, 0, 1 times 30), with x = r·sin a and y = r·cos a.
	/// For r = 100, elements 0–2 land at about (-50, 87), (0, 100) and (50, 87), and rows 3–5 and
	/// 6–8 use r + 20 and r + 40.
	/// </summary>
	void MoveVertical(float _radius) {
		float radius = Mathf.Abs(_radius);
		float angle = 30f;
		int indexAngle;

		isMovingInTheCenter = false;
		isDragging = true;

		if (_radius > 0) {
			// Uses element 1's position from before this update: if it is within elemet_limit, the
			// layout reverts to start positions and the piece counts as centered.
			if (list_elements [1].transform.position.y <= elemet_limit) {//elemet_limit
				isMovingInTheCenter = true;
				ResetStartPositionElements ();
				return;
			}
			int indexMatrix = -3;
			for (int i = 0; i < 3; i++) {
				indexAngle = 10;
				indexMatrix += 3;
				for (int j = indexMatrix; j < (indexMatrix + 3); j++) {
					indexAngle += 1;
					if (indexAngle == 12) {
						indexAngle = 0;
					}
					float angleAux = indexAngle * angle;
					float posY = radius * Mathf.Sin((90 - angleAux) * Mathf.PI / 180);
					float posX = radius * Mathf.Sin(angleAux * Mathf.PI / 180);

					list_elements [j].transform.position = new Vector3 (posX, posY, -1);
				}
				radius += 20f;
			}
			// The collider follows element 4 for index 14, element 3 for indexes 8 and 26, and
			// element 0 otherwise.
			if (list_indexActive.Count == 1 && indexToGet == 14)
			{
				UpgradeColliderPosition(list_elements [4].transform.position);
			} else if (list_indexActive.Count == 3 && indexToGet == 8)
			{
				UpgradeColliderPosition(list_elements [3].transform.position);
			} else if (list_indexActive.Count == 2 && indexToGet == 26)
			{
				UpgradeColliderPosition(list_elements [3].transform.position);
			} else {
				UpgradeColliderPosition(list_elements [0].transform.position);
			}
		} else {
			// At or below center the layout mirrors. Rows 8–6, then 5–3, then 2–0 move outward at
			// 150°, 180° and 210°, so element 7 sits at (0, -r). Element 0 stays on the left and
			// row 0–2 stays lowest, as above center.
			if (list_elements [7].transform.position.y >= -1 *  elemet_limit) {
				isMovingInTheCenter = true;
				ResetStartPositionElements ();
				return;
			}
			int indexMatrix = 11;
			for (int i = 0; i < 3; i++) {
				indexAngle = 4;
				indexMatrix -= 3;
				for (int j = indexMatrix; j > (indexMatrix - 3); j--) {
					indexAngle += 1;
					float angleAux = indexAngle * angle;
					float posY = radius * Mathf.Sin((90 - angleAux) * Mathf.PI / 180);
					float posX = radius * Mathf.Sin(angleAux * Mathf.PI / 180);
					list_elements [j].transform.position = new Vector3 (posX, posY, -1);
				}
				radius += 20f;
			}
			if (list_indexActive.Count == 1 && indexToGet == 14)
			{
				UpgradeColliderPosition(list_elements [4].transform.position);
			} else if (list_indexActive.Count == 3 && indexToGet == 8)
			{
				UpgradeColliderPosition(list_elements [3].transform.position);
			} else if (list_indexActive.Count == 2 && indexToGet == 26)
			{
				UpgradeColliderPosition(list_elements [3].transform.position);
			} else {
				UpgradeColliderPosition(list_elements [0].transform.position);
			}
		}
	}

	/// <summary>
	/// Restores each element's local start position, skipping any element already there.
	/// </summary>
	void ResetStartPositionElements() {
		foreach (GameObject list_element in list_elements) {
			if (list_element.transform.localPosition != list_element.GetComponent<PieceElement> ().GET_Vector_StartLocalPosition ()) {
				list_element.transform.localPosition =  list_element.GetComponent<PieceElement> ().GET_Vector_StartLocalPosition ();

			}
		}
	}


    public void ResumeStarLocalPiecesPosition() {
        elements.GetComponent<AnimationElement>().BackToCenterPosition();
    }

	/// <summary>
	/// Starts the next turn. It resets the container and collider positions, clears the preview,
	/// and builds the current piece from the preview's type and index. A new preview is generated
	/// only when Rings_current reaches NLevelHelps, or during the tutorial.
	/// </summary>
	public void GenerateNewPiece () {
		DeActiveCollider ();
		elements.transform.position = Vector3.zero;
		this.transform.position = new Vector3 (0, 0, -1);
		moveVector = Vector3.zero;
		NextPiece.GetComponent<NextPiece1> ().SendMessage ("RemoveElements");
		ObjectsHandler.objects.collider_piece.enabled = false;
		GenerateAllElements (true);

		// Generates next piece only if:
		if (ObjectsHandler.objects.Rings.GetComponent<Rings>().Rings_current >= GameManager.Instance.NLevelHelps || GameManager.Instance.isTutorial)
			NextPiece.GetComponent<NextPiece1> ().SendMessage ("GenerateAllElements");

	}

	/// <summary>
	/// Moves the drop collider to an element's world position at z = -1 and enables it, so the
	/// trigger handler can detect slots.
	/// </summary>
	void UpgradeColliderPosition(Vector3 positionToUpdate) {
		Vector3 ver = positionToUpdate;
		ver.z = -1;
		elements.GetComponentInChildren<CircleCollider2D> ().gameObject.transform.position = ver;
		if(!elements.GetComponentInChildren<CircleCollider2D> ().enabled) {
			elements.GetComponentInChildren<CircleCollider2D> ().enabled = true;
		}
	}

	/// <summary>
	/// Disabling this collider also makes PieceColliderHandler drop its target on its next Update.
	/// </summary>
	void DeActiveCollider() {
		elements.GetComponentInChildren<CircleCollider2D> ().enabled = false;
		this.transform.position = new Vector3 (0, 0, -1);
		elements.transform.localPosition = Vector3.zero;
		elements.GetComponentInChildren<CircleCollider2D> ().gameObject.transform.position = new Vector3(0, 0, -1);
	}


	public int IndexToGet {
		get {
			return indexToGet;
		}
	}

	/// <summary>
	/// Shows or hides the tutorial hand, changing it only when its state differs.
	/// </summary>
	public void Tutorial_Hand_OUT(bool isToActiveHand) {
		if (isToActiveHand) {
			if (!ObjectsHandler.objects.tutorialHand_OUT.activeSelf)
				ObjectsHandler.objects.tutorialHand_OUT.SetActive (true);
		} else { // else deactive
			if (ObjectsHandler.objects.tutorialHand_OUT.activeSelf)
				ObjectsHandler.objects.tutorialHand_OUT.SetActive (false);
		}
	}


	/// <summary>
	/// Rotates by moving to the next index of the same type and rebuilding the elements. Indexes 14
	/// and 23 map to themselves, so they play no rotation sound.
	/// </summary>
	void ClickOnPiece() {
        canChangePiece = false;
		indexToGet = GetRotatedPiece (indexToGet);
		list_indexActive = new List<int>(Constants.list_list_indexActive[indexToGet]);

		for (int i = 0; i < 9; i++)
		{
			list_elements[i].GetComponent<PieceElement>().DeActive();
			list_elements[i].GetComponent<PieceElement>().SetStartPosition();
			if (list_indexActive.Contains(i))
			{
				list_elements[i].GetComponent<PieceElement>().SetActive(indexToGet);
			}
		}
		if (indexToGet != 14 && indexToGet != 23)
			Play_Sound_Rotation ();
		canChangePiece = true;
    }



	/// <summary>
	/// Rotation steps forward through the type's run and wraps the last index to the first. For
	/// example, 5 becomes 6, 7 wraps to 4, and the single-index runs 14 and 23 stay put.
	/// </summary>
	int GetRotatedPiece(int indexCurrentPiece) {
		int index;
		// Index exceptions
		if (indexCurrentPiece == 3)
			index = 0;
		else if (indexCurrentPiece == 7)
			index = 4;
		else if (indexCurrentPiece == 9)
			index = 8;
		else if (indexCurrentPiece == 13)
			index = 10;
		else if (indexCurrentPiece == 14)
			index = 14;
		else if (indexCurrentPiece == 18)
			index = 15;
		else if (indexCurrentPiece == 20)
			index = 19;
		else if (indexCurrentPiece == 22)
			index = 21;
		else if (indexCurrentPiece == 23)
			index = 23;
		else if (indexCurrentPiece == 25)
			index = 24;
		else if (indexCurrentPiece == 27)
			index = 26;
		else
			index = indexCurrentPiece + 1;

		return index;
	}

	/// <summary>
	/// Picks a random rotation for a type, with an exclusive upper bound, so type 2 yields 8 or 9.
	/// Types 4 and 8 have a single index, and any type above 9 gets 26 or 27.
	/// </summary>
	int ReturnIndex(int type) {
		if (type == 0)
			return Random.Range (0, 4);
		if (type == 1)
			return Random.Range (4, 8);
		if (type == 2)
			return Random.Range (8, 10);
		if (type == 3)
			return Random.Range (10, 14);
		if (type == 4)
			return 14;
		if (type == 5)
			return Random.Range (15, 19);
		if (type == 6)
			return Random.Range (19, 21);
		if (type == 7)
			return Random.Range (21, 23);
		if (type == 8)
			return 23;
		if (type == 9)
			return Random.Range (24, 26);
		return Random.Range (26, 28);
	}



	/// <summary>
	/// Controls the shadows states
	/// </summary>
	/// <param name="isToShow">If set to <c>true</c> is to show.</param>
	void SetShadowsState(bool isToShow) {

		// Returns early without active indexes or when already in the requested state, so the
		// per-frame calls during a drag do not re-toggle every element.
		if (list_indexActive == null)
			return;

		if (list_indexActive.Count <= 0 || isToShow == isShowingShadows)
			return;

		foreach(int index in list_indexActive) {
			list_elements[index].GetComponent<PieceElement>().ShadowState(isToShow);
		}

		isShowingShadows = isToShow;
	}



	private void Play_Sound_Rotation() {
		SoundsManager.Instance.PLAY_sound (SoundsManager.Instance.sfx_rotatePiece);
	}
}
