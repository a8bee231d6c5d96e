/*
 * Slides a rewarded-video button in from the right when an ad reports loaded, and back out when it
 * no longer does. It drives the RectTransform's x through iTween value tweens, whose update and
 * completion callbacks are methods here called by name. Start parks the button at x 500 with
 * Button and Animator disabled and sets cantUse, so Update does nothing until ResetToCheck clears
 * it; SetToNotAppearToday sets it again. isChecked marks that the arrive tween was started and
 * appeared that it finished, and both must be true before Exit runs.
 */
using UnityEngine;
using System.Collections;

public class RewardedButtonAnimation : MonoBehaviour {

	private bool isChecked,cantUse,appeared;
	private Vector3 tempVector;
	private Hashtable param, paramOut;
	private Vector3 startAnchoredPosition;

	private float time=0.5f;
	private float delayAppear = 0.5f;


	void Start () {
		appeared = false;
		cantUse = true;
		isChecked = false;
		if(cantUse){
			gameObject.GetComponent<RectTransform>().anchoredPosition= new Vector3(500,0,0);
			if(gameObject.GetComponent<UnityEngine.UI.Button>()){

				gameObject.GetComponent<Animator>().enabled = false;
				gameObject.GetComponent<UnityEngine.UI.Button>().enabled = false;
				
			}
		}

		if(gameObject.GetComponent<UnityEngine.UI.Button>()){

			gameObject.GetComponent<Animator>().enabled = false;
			gameObject.GetComponent<UnityEngine.UI.Button>().enabled = false;
		}

		startAnchoredPosition = new Vector3(500,0,0);
		gameObject.GetComponent<RectTransform>().anchoredPosition = startAnchoredPosition;

		// Arrive tween: x goes from 500 to 0 over 0.5 s with a spring ease; UpdatePos applies each
		// value and SetFinalPosition enables the button.
		param = new Hashtable();
		param.Add("from",500);
		param.Add("to", 0);
		param.Add("time", time);
		param.Add("easetype", iTween.EaseType.spring);
		param.Add("onupdate", "UpdatePos");
		param.Add("oncomplete", "SetFinalPosition");

		// The exit tween runs in half the time (0.25 s) and linearly, and SetOutStart disables the
		// Button as soon as it starts moving.
		paramOut = new Hashtable();
		paramOut.Add("from", 0);
		paramOut.Add("to", 500);
		paramOut.Add("time", time/2);
		paramOut.Add("easetype", iTween.EaseType.linear);
		paramOut.Add("onupdate", "UpdatePos");
		paramOut.Add("onstart", "SetOutStart");
		paramOut.Add("oncomplete", "SetFinalPositionOut");

				

	}


	void Update () {
		if(!cantUse){

			if(!isChecked){
				if(Singleton<AdsManager>.Instance.isLoadedRewarded()){
					isChecked = true;

					ArriveAnim();
				}
			}

			// appeared is set only when the arrive tween completes, so if the ad stops being
			// loaded during the slide-in, Exit waits until the button has landed.
			if((appeared && !Singleton<AdsManager>.Instance.isLoadedRewarded()) && isChecked){
				isChecked = false;
				Exit();

			}
		}
	}

	void ResetToCheck(){
		cantUse = false;
		isChecked = false;
		appeared = false;
	
	}

		void ArriveAnim(){
		iTween.ValueTo(this.gameObject, param);
		}
		void Exit(){
			iTween.ValueTo(this.gameObject, paramOut);
		}
		void ExitForce(){
			gameObject.GetComponent<RectTransform>().anchoredPosition= startAnchoredPosition;

			if(gameObject.GetComponent<UnityEngine.UI.Button>()){

				gameObject.GetComponent<Animator>().enabled = false;
				gameObject.GetComponent<UnityEngine.UI.Button>().enabled = false;
				
			}
		}

	void UpdatePos(float val)
	{
		tempVector = new Vector3(val, 0, 0);
		gameObject.GetComponent<RectTransform>().anchoredPosition=tempVector;
	}
	
	void SetFinalPosition()
	{
		gameObject.GetComponent<RectTransform>().anchoredPosition= Vector3.zero;


		if(gameObject.GetComponent<UnityEngine.UI.Button>()){
			gameObject.GetComponent<Animator>().enabled = true;
			gameObject.GetComponent<UnityEngine.UI.Button>().enabled = true;
		}

		appeared =true;

		iTween.Stop(this.gameObject);
	}
	void SetFinalPositionOut()
	{
		gameObject.GetComponent<RectTransform>().anchoredPosition= startAnchoredPosition;
		iTween.Stop(this.gameObject);
	}
	void SetOutStart(){
		if(gameObject.GetComponent<UnityEngine.UI.Button>()){

			gameObject.GetComponent<Animator>().enabled = false;
			gameObject.GetComponent<UnityEngine.UI.Button>().enabled = false;
		}
	
	}
	/// <summary>
	/// Setting cantUse only stops the checks in Update and leaves the button where it is; the exit
	/// tween or ExitForce are what move it off-screen.
	/// </summary>
	void SetToNotAppearToday(){
		cantUse = true;
		Timer.Instance.SendMessage("SetTimeNextVideo");
}
}
