/*
 * Counts AnimationFinish calls: the first shows txtGO, the second shows tutorial_dialogBT, and
 * later calls do nothing.
 */
using UnityEngine;

public class VideoAnimatorHandler : MonoBehaviour {

	public int count;
	public GameObject txtGO;
	// Use this for initialization
	void Start () {
		this.count = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AnimationFinish()
	{
		this.count++;
		if (this.count == 1) {
			this.txtGO.SetActive (true);
		} else if (this.count == 2) {
			ObjectsHandler.objects.tutorial_dialogBT.SetActive (true);
		}
	}
}
