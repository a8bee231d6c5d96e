/*
 * Displays Timer's remaining seconds as hh:mm:ss and collapses to zero scale when time runs out.
 * On reaching zero it sends ResetToCheck to the Rewarded object, and it restores scale one when
 * time reappears.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerHandler : MonoBehaviour {
	public Text timerTXT;
	int sec;
	int minutes;
	int hours;

	private string h;
	private string m;
	private string s;

	// Use this for initialization
	void Start () {
		this.s = string.Empty;
		this.m = string.Empty;
		this.h = string.Empty;

		this.sec = 0;
		this.minutes = 0;
		this.hours = 0;
		this.UpdateTimer ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Singleton<Timer>.Instance.Time_left_seconds > 0) {
			this.UpdateTimer ();
		}

		if (this.gameObject.transform.localScale == Vector3.zero && Singleton<Timer>.Instance.Time_left_seconds > 0) {
			this.gameObject.transform.localScale = Vector3.one;
		}

		if (this.gameObject.transform.localScale == Vector3.one && Singleton<Timer>.Instance.Time_left_seconds <= 0) {
			this.gameObject.transform.localScale = Vector3.zero;
			ObjectsHandler_Main.objects.Rewarded.SendMessage ("ResetToCheck");
		}
	}

	private void UpdateTimer(){
		// A hidden timer skips formatting entirely.
		if (this.gameObject.transform.localScale == Vector3.zero) {
			return;
		}

		float time = Singleton<Timer>.Instance.Time_left_seconds;

		// For example, 3725.4 seconds gives 5 seconds, 2 minutes and 1 hour, shown as "01:02:05".
		// Hours wrap at 24, so 90000 seconds displays as "01:00:00".
		this.sec = (int)  (time % 60);
		this.minutes = (int)  (time / 60 % 60);
		this.hours = (int)  (time / 3600 % 24);

		this.s = this.sec.ToString ();
		this.m = this.minutes.ToString ();
		this.h = this.hours.ToString ();

		// Single digits are zero-padded to keep two characters per field.
		if(this.s.Length == 1){
			this.s = "0"+this.sec.ToString ();
		}
		if(this.m.Length == 1){
			this.m = "0"+this.minutes.ToString ();
		}
		if(this.h.Length == 1){
			this.h = "0"+this.hours.ToString ();
		}

		this.timerTXT.text = this.h + ":" + this.m + ":" + this.s;
	}


}
