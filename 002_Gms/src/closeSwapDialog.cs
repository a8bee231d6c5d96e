/*
 * Closes the parent ChangeContainer's dialog when a single tap ends on this object's circle
 * collider.
 */
using UnityEngine;

public class closeSwapDialog : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0)
		{
			Touch theOneFinger = Input.GetTouch(0);
			TouchPhase fingerPhase = theOneFinger.phase;
			// The first touch is converted to world space, and the zero-direction raycast returns
			// the collider under that point.
			Vector3 fingerPosition = ObjectsHandler.objects.Camera_main.GetComponent<Camera>().ScreenToWorldPoint(theOneFinger.position);
			RaycastHit2D hit = Physics2D.Raycast(fingerPosition, Vector2.zero);

			if (hit.collider != null)
			{
				// Only a single tap in its Ended phase counts, so drags and double taps are
				// ignored.
				if(hit.collider == this.gameObject.GetComponent<CircleCollider2D>() && fingerPhase == TouchPhase.Ended && theOneFinger.tapCount == 1)
				{
					this.Close();
				}
			}
		}
	}

	private void Close(){
		this.GetComponentInParent<ChangeContainer> ().ClickClose ();
	}
}
