/*
 * Flags slots as inside the placeable zone while their colliders overlap this trigger, setting
 * isInPlaceZone on enter and clearing it on exit, for objects tagged "slot" only.
 */
using UnityEngine;

public class SlotsPlacebleZoneHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "slot") {
			Debug.Log ("ENTER ");
			other.gameObject.GetComponent<Slot> ().isInPlaceZone = true;
		}
	}
	void OnTriggerExit2D(Collider2D other){
		if (other.gameObject.tag == "slot") {
			Debug.Log ("EXIT ");
			other.gameObject.GetComponent<Slot> ().isInPlaceZone = false;
		}
	}
}
