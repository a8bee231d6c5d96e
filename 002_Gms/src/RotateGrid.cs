/*
 * Lets the player spin the circular grid with one finger and snaps it to a multiple of 30 degrees
 * on release, tweening there with iTween. Each frame, Update first restores the saved rotation
 * once the grid is filled. It then enables or disables the grid and piece colliders for the
 * current tutorial step or for game over. Last it reads touch 0: a touch that begins on the grid
 * collider starts a drag, Moved rotates the grid, and Ended or Canceled snaps it. The tween's
 * onstart and oncomplete callbacks disable and then re-enable both colliders, and outside the
 * tutorial the final angle is stored in GameManager.
 */
using UnityEngine;

public class RotateGrid : MonoBehaviour {

	public Camera myCam;
	private Vector3 screenPos;
	private float angleOffset;
	private Vector3 newAngle;
	public bool isTouched;
	/// <summary>
	/// Guards the one-time restore of the saved rotation, which waits until the Grid reports that
	/// it is filled.
	/// </summary>
	private bool isInitialRotationSetted;

	void Start () {
	isTouched = false;
	isInitialRotationSetted = false;

	}
	
	void Update () {
		if(!isInitialRotationSetted && ObjectsHandler.objects.Grid.GetComponent<Grid>().IsGridFilled){
			isInitialRotationSetted = true;
			if(!GameManager.Instance.isTutorial){
				newAngle = GameManager.Instance.Data_gridRotation;
			}else{
				newAngle = Vector3.zero;
			}
			transform.localRotation = Quaternion.Euler(newAngle);
			
		}



		// Tutorial, for command the state of colliders
		if(GameManager.Instance.isTutorial){

			// Steps 0, 1 and 3 allow only the piece. Step 2 allows only the grid, and leaves the
			// colliders alone while the piece is touched. Step 6 allows both, and every other
			// tutorial step allows neither.
			if(GameManager.Instance.tutorial_step == 0 || GameManager.Instance.tutorial_step == 1 || GameManager.Instance.tutorial_step == 3){
				if(ObjectsHandler.objects.collider_grid.enabled){
					ObjectsHandler.objects.collider_grid.enabled =false;
				}
				if(!ObjectsHandler.objects.collider_piece.enabled){
					ObjectsHandler.objects.collider_piece.enabled =true;
				}
			}else if(GameManager.Instance.tutorial_step == 2){
				if(!ObjectsHandler.objects.Piece.GetComponent<Piece>().isTouched){
					if(ObjectsHandler.objects.collider_piece.enabled){
						ObjectsHandler.objects.collider_piece.enabled =false;
					}
					if(!ObjectsHandler.objects.collider_grid.enabled){
						ObjectsHandler.objects.collider_grid.enabled =true;
					}
				}


			}else if(GameManager.Instance.tutorial_step == 6){
				if(!ObjectsHandler.objects.collider_grid.enabled){
					ObjectsHandler.objects.collider_grid.enabled =true;
				}
				if(!ObjectsHandler.objects.collider_piece.enabled){
					ObjectsHandler.objects.collider_piece.enabled =true;
				}
			}else{
				if(ObjectsHandler.objects.collider_grid.enabled){
					ObjectsHandler.objects.collider_grid.enabled =false;
				}
				
				if(ObjectsHandler.objects.collider_piece.enabled){
					ObjectsHandler.objects.collider_piece.enabled =false;
					
				}
			}

		}

		// Game over disables both colliders every frame, and since this runs after the tutorial
		// rules it overrides them.
		if(GameManager.Instance.isGameOver){
			if(ObjectsHandler.objects.collider_grid.enabled){
				ObjectsHandler.objects.collider_grid.enabled =false;
			}
			
			if(ObjectsHandler.objects.collider_piece.enabled){
				ObjectsHandler.objects.collider_piece.enabled =false;
				
			}
		}

		// Only the first touch is read; its screen position is turned into a world point, and a
		// zero-length 2D raycast there finds the collider under the finger.
		if(Input.touchCount>0){
			Touch touch = Input.GetTouch(0);
			TouchPhase touchPhase = touch.phase;
			Vector3 touch_new_pos = ObjectsHandler.objects.Camera_main.GetComponent<Camera>().ScreenToWorldPoint(touch.position);
			RaycastHit2D hit = Physics2D.Raycast(touch_new_pos, Vector2.zero);

		// isTouched ties a drag to a touch that began on the grid collider, so Moved or Ended
		// phases from a touch that began elsewhere are ignored.
		if(!isTouched){
			switch (touchPhase)
			{
			case TouchPhase.Began:
				if (hit.collider != null && hit.collider == ObjectsHandler.objects.collider_grid && !isTouched) {
					isTouched = true;
					{
					Debug.Log("I'm hitting "+hit.collider.gameObject.name);
					TOUCH_BEGAN(touch.position);
					}
				}
			break;
			}
			
			}else if(isTouched){
				switch (touchPhase)
				{

				case TouchPhase.Moved:
					TOUCH_DRAG(touch.position);
					break;
				case TouchPhase.Ended:
					TOUCH_END();
					isTouched = false;

					break;
				case TouchPhase.Canceled:
					TOUCH_END();
					isTouched = false;

					break;
					
				}
			}
		}
	}


	void TOUCH_BEGAN(Vector3 touchV)
	{

		// The tutorial handling runs before the game-over return, so step 6 advances and the
		// step-2 hand hint hides even when the game is over.
		if(GameManager.Instance.isTutorial && GameManager.Instance.tutorial_step == 6){
				GameManager.Instance.addTutorialStep();
		}else if(GameManager.Instance.isTutorial && GameManager.Instance.tutorial_step == 2){
			ObjectsHandler.objects.Piece.GetComponent<Piece>().Tutorial_Hand_OUT(false);
		}
		
		if(GameManager.Instance.isGameOver){return;}

		ObjectsHandler.objects.collider_piece.enabled = false;	// So the player can't rotate the grid and move a piece at the same time.
		
		// angleOffset is the grid's current angle minus the finger's angle around the grid centre,
		// so the grid keeps its hold relative to the finger. With the grid at 0 degrees and the
		// finger at 90 the offset is -90, and dragging the finger to 135 then sets the grid to 45.
		screenPos = myCam.WorldToScreenPoint(transform.position);
		Vector3 v3 = touchV - screenPos;
		angleOffset = (Mathf.Atan2(transform.right.y, transform.right.x) - Mathf.Atan2(v3.y, v3.x)) * Mathf.Rad2Deg;
	}
	
	void TOUCH_DRAG(Vector3 touchV)
	{
		// The angle is measured from the screenPos saved when the touch began, not recomputed
		// during the drag.
		Vector3 v3 = touchV - screenPos;
		float angle = Mathf.Atan2(v3.y, v3.x) * Mathf.Rad2Deg;
		transform.eulerAngles = new Vector3(0, 0, angle + angleOffset);
	}
	void TOUCH_END()
	{
		if(GameManager.Instance.isGameOver){return;}

		RotationRelease();
	}
	/// <summary>
	/// Each 30-degree target takes 15 degrees on either side: 0 to 15 and above 345 go to 0, above
	/// 15 up to 45 go to 30, above 45 up to 75 go to 60, and so on. For example, 200 snaps to 210
	/// and 44 to 30.
	/// </summary>
	void RotationRelease(){	//Determine the current angle and rotate it to a fixed angle
		
		//Rotation values where translated to this new ones, for a better gameplay and easy on the eyes
		
		Vector3 RotationVal = transform.localRotation.eulerAngles;
		
		if(RotationVal.z >=0 && RotationVal.z <=15){
			newAngle = Vector3.zero;
		}else if(RotationVal.z >15 && RotationVal.z <=30){
			newAngle = new Vector3(0,0,30);
		}else if(RotationVal.z >30 && RotationVal.z <=45){
			newAngle = new Vector3(0,0,30);
		}else if(RotationVal.z >45 && RotationVal.z <=60){
			newAngle = new Vector3(0,0,60);
		}else if(RotationVal.z >60 && RotationVal.z <=75){
			newAngle = new Vector3(0,0,60);
		}else if(RotationVal.z >75 && RotationVal.z <=90){
			newAngle = new Vector3(0,0,90);
		}else if(RotationVal.z >90 && RotationVal.z <=105){
			newAngle = new Vector3(0,0,90);
		}else if(RotationVal.z >105 && RotationVal.z <=120){
			newAngle = new Vector3(0,0,120);
		}else if(RotationVal.z >120 && RotationVal.z <=135){
			newAngle = new Vector3(0,0,120);
		}else if(RotationVal.z >135 && RotationVal.z <=150){
			newAngle = new Vector3(0,0,150);
		}else if(RotationVal.z >150 && RotationVal.z <=165){
			newAngle = new Vector3(0,0,150);
		}else if(RotationVal.z >165 && RotationVal.z <=180){
			newAngle = new Vector3(0,0,180);
		}else if(RotationVal.z >180 && RotationVal.z <=195){
			newAngle = new Vector3(0,0,180);
		}else if(RotationVal.z >195 && RotationVal.z <=210){
			newAngle = new Vector3(0,0,210);
		}else if(RotationVal.z >210 && RotationVal.z <=225){
			newAngle = new Vector3(0,0,210);
		}else if(RotationVal.z >225 && RotationVal.z <=240){
			newAngle = new Vector3(0,0,240);
		}else if(RotationVal.z >240 && RotationVal.z <=255){
			newAngle = new Vector3(0,0,240);
		}else if(RotationVal.z >255 && RotationVal.z <=270){
			newAngle = new Vector3(0,0,270);
		}else if(RotationVal.z >270 && RotationVal.z <=285){
			newAngle = new Vector3(0,0,270);
		}else if(RotationVal.z >285 && RotationVal.z <=300){
			newAngle = new Vector3(0,0,300);
		}else if(RotationVal.z >300 && RotationVal.z <=315){
			newAngle = new Vector3(0,0,300);
		}else if(RotationVal.z >315 && RotationVal.z <=330){
			newAngle = new Vector3(0,0,330);
		}else if(RotationVal.z >330 && RotationVal.z <=345){
			newAngle = new Vector3(0,0,330);
		}else if(RotationVal.z >345 && RotationVal.z <=360){
			newAngle = new Vector3(0,0,0);
		}else{
			newAngle = Vector3.zero;
		}

		// Tutorial step 2 forces 90 degrees whatever the release angle, and Anim_End then counts
		// reaching it as finishing the step.
		if(GameManager.Instance.isTutorial && GameManager.Instance.tutorial_step == 2){
			newAngle = new Vector3(0,0,90);
		}

		// Spring tween over 0.5 s; Anim_Start and Anim_End bracket it by name, so no touch reaches
		// the grid or piece colliders while it moves.
		iTween.RotateTo(this.gameObject,iTween.Hash("rotation",newAngle,"time",.5f,"easetype", iTween.EaseType.spring,"onstart" ,"Anim_Start","oncomplete" ,"Anim_End"));


	}
	void Anim_Start(){	//NOW is rotating it, so, NO TOUCH! Thank you
		ObjectsHandler.objects.collider_grid.enabled =false;	//No rotation of grid
		ObjectsHandler.objects.collider_piece.enabled =false;	// No movement of piece
	}
	void Anim_End(){
		if(GameManager.Instance.isTutorial && GameManager.Instance.tutorial_step == 2){
			GameManager.Instance.addTutorialStep();
			ObjectsHandler.objects.Piece.GetComponent<Piece>().Tutorial_Hand_OUT(true);
		}
		ObjectsHandler.objects.collider_grid.enabled = true;
		ObjectsHandler.objects.collider_piece.enabled = true;
		// Setting the rotation exactly to newAngle removes any spring overshoot left when the
		// tween is stopped.
		transform.localRotation = Quaternion.Euler(newAngle);
		if(!GameManager.Instance.isTutorial){
			GameManager.Instance.SendMessage("Set_currentRotation",newAngle);			
		}
		
		iTween.Stop(this.gameObject);
	}
	/// <summary>
	/// Applies and saves the last chosen newAngle like Anim_End does, but leaves both colliders
	/// disabled.
	/// </summary>
	public void Anim_Final(){ //If the grid is complete and need to be rotated
		ObjectsHandler.objects.collider_grid.enabled =false;
		ObjectsHandler.objects.collider_piece.enabled =false;
		transform.localRotation = Quaternion.Euler(newAngle);
		if(!GameManager.Instance.isTutorial){
			GameManager.Instance.SendMessage("Set_currentRotation",newAngle);			
		}
		
		iTween.Stop(this.gameObject);

	}

}
