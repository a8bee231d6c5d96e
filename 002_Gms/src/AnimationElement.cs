/*
 * Moves the element with iTween and keeps the piece in step with it. SetPosition nudges the
 * element toward a target each frame. BackToCenterPosition tweens it to x = 0, y = 0 over 0.3 s.
 * Colliders are switched off when that tween starts, the piece is sent the element's y on every
 * update, and at the end the piece collider is re-enabled and the tween is stopped.
 */
using UnityEngine;

public class AnimationElement : MonoBehaviour {

	private Vector3 vector_startPos;
	private float timeToBackCenter = 0.3f;

	void Start()
	{
	}

	void Update()
	{
	}

	public void SetPosition(Vector3 moveTo)
	{
		Debug.Log ("update position");
		iTween.MoveUpdate (gameObject, moveTo,(Time.deltaTime));
	}

	public void BackToCenterPosition()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", 0f, "time", timeToBackCenter, "onupdate", "UpdateElementsposOnUpdate", "onstart", "OnStartAnimation", "oncomplete", "OnFinishAnimation"));
	}

	private void OnStartAnimation()
	{
		ObjectsHandler.objects.Piece.GetComponent<CircleCollider2D> ().enabled = false;
		gameObject.GetComponentInChildren<CircleCollider2D> ().enabled = false;
	}

	private void OnFinishAnimation()
	{
		ObjectsHandler.objects.Piece.SendMessage ("DeActiveCollider");
		ObjectsHandler.objects.Piece.GetComponent<CircleCollider2D>().enabled = true;

		iTween.Stop (gameObject);
	}

	private void UpdateElementsposOnUpdate()
	{
		// Sending y on each tween update makes the piece follow vertically while the element
		// returns.
		ObjectsHandler.objects.Piece.SendMessage("MoveVertical",gameObject.transform.position.y);
	}
}
