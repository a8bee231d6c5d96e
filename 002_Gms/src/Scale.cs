/*
 * Pops an object in from zero scale to full scale with a bouncing iTween after time_delay, either
 * in Start when activeAtStart is set or when ScaleBTAppear is called. If it has a Button, the
 * Button and its Animator stay disabled until the tween completes. The daily-challenge button is
 * then enabled only while a daily is available.
 */
using UnityEngine;
using System.Collections;

public class Scale : MonoBehaviour {
	
	public bool activeAtStart;
	public float time_delay;
	private Hashtable param;
	private float time=0.5f;

	
	void Start () {
		if(gameObject.GetComponent<UnityEngine.UI.Button>()){
			gameObject.GetComponent<Animator>().enabled=false;
			gameObject.GetComponent<UnityEngine.UI.Button>().enabled = false;
		}
		gameObject.transform.localScale=Vector3.zero;

		param = new Hashtable();
		param.Add("scale",Vector3.one);
		param.Add("time",time);
		param.Add("delay",time_delay);
		param.Add("easetype", iTween.EaseType.easeOutBounce);
		param.Add("oncomplete", "SetFinalScale");

		if(activeAtStart){
			ScaleIN();

		}

	}
	void ScaleIN(){
		iTween.ScaleTo(this.gameObject, param);
	}

	public void ScaleBTAppear(){
		ScaleIN();
		
	}

	void SetFinalScale(){
		// Forcing scale one before stopping the tween leaves the object at exactly full size.
		gameObject.transform.localScale=Vector3.one;

		if(gameObject.GetComponent<UnityEngine.UI.Button>()){
			if(gameObject.name == "Button_dailyChallenge"){
				if(GameManager.Instance.GET_isDailyAvailable()){
					gameObject.GetComponent<Animator>().enabled = true;
					gameObject.GetComponent<UnityEngine.UI.Button>().enabled = true;
				}else{
					gameObject.GetComponent<Animator>().enabled = false;
					gameObject.GetComponent<UnityEngine.UI.Button>().enabled = false;
				}
			}else{
				gameObject.GetComponent<Animator>().enabled = true;
				gameObject.GetComponent<UnityEngine.UI.Button>().enabled = true;
			}
		}
		iTween.Stop(this.gameObject);
	}
}
