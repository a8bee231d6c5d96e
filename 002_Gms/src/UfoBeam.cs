/*
 * Keeps this image's color matched to the CurrentColor of nextPieceGO's NextPiece1, assigning it
 * only when it differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UfoBeam : MonoBehaviour {
	public GameObject nextPieceGO;
	private Image im;
	// Use this for initialization
	void Start () {
		this.im = this.gameObject.GetComponent<Image> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (this.im.color != this.nextPieceGO.GetComponent<NextPiece1>().CurrentColor) {
			this.im.color = this.nextPieceGO.GetComponent<NextPiece1>().CurrentColor;
		}
	}
}
