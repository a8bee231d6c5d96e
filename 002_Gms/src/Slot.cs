/*
 * Represents one board cell that tracks whether it is filled, its color and its sprite. In Start,
 * outside the tutorial, it restores its filled state by looking up its GameObject name in
 * GameManager's saved slots and recoloring from GetColor_Stores. FillIt and the delayed empty push
 * each change into the parent Row and back into that store. Update swaps the empty sprite based on
 * isInPlaceZone, which the zone trigger sets, and dims the cell on game over. StartBounce and
 * StopBounce run a looping iTween scale, and filling always stops it first.
 */
using UnityEngine;

public class Slot : MonoBehaviour {

	private bool isFilled;

	private Vector2 pos;

	public Sprite spriteEmpty;
	public Sprite spriteEmptyZone;
	public Color startColor;

	public Color currentColor;

	private SpriteRenderer component_spriteRender;

	public GameObject matrix;
	public GameObject column;
	public int integer_row;
	public int integer_col;
	public bool isBouncing;
	public Vector3 vectorZoom;
	/// <summary>
	/// Set by SlotsPlacebleZoneHandler's trigger callbacks and read by Update to choose between the
	/// two empty sprites.
	/// </summary>
	public bool isInPlaceZone;
	private Color tmpColor;
	// Use this for initialization
	void Start () {
		isInPlaceZone = false;
		this.vectorZoom = new Vector3 (1.7f, 1.7f, 1.7f);
		this.isBouncing = false;
		// In the tutorial, saved data is ignored and every slot starts empty.
		if (!Singleton<GameManager>.Instance.isTutorial) {
			if (Singleton<GameManager>.Instance.Data_filled_slots.Contains (this.gameObject.name)) {
				Debug.Log ("Conatins object name = " + this.gameObject.name);
				this.isFilled = true;
			} else {
				this.isFilled = false;
			}
		} else {
			this.isFilled = false;
		}

		this.matrix = null;
		this.pos = Vector2.zero;
		this.component_spriteRender = this.GetComponent<SpriteRenderer> ();
		// Captured here so MadeEmptyWithDelay can restore the renderer's original color.
		this.startColor = this.component_spriteRender.color;

		// FillItAtStart is used instead of FillIt, so restored slots add no points and are not
		// stored again.
		if (this.isFilled && !Singleton<GameManager>.Instance.isTutorial) {
			this.FillItAtStart (Singleton<GameManager>.Instance.GetColor_Stores (this.gameObject.name));
		}
	}

	// Update is called once per frame
	void Update () {
		// Only unfilled slots swap sprites, and the comparison avoids reassigning the same sprite
		// every frame.
		if ((!this.isFilled) && this.isInPlaceZone && (this.component_spriteRender.sprite != spriteEmptyZone)) {
			this.component_spriteRender.sprite = spriteEmptyZone;
		}
		if ((!this.isFilled) && !this.isInPlaceZone && (this.component_spriteRender.sprite != spriteEmpty)) {
			this.component_spriteRender.sprite = spriteEmpty;
		}

		if (Singleton<GameManager>.Instance.isGameOver) {
			// Alpha is lowered only while it is above the game-over value, so the write happens
			// once.
			if (this.component_spriteRender.color.a > Constants.alphaGameOver) {
				tmpColor = this.component_spriteRender.color;
				tmpColor.a = Constants.alphaGameOver;
				this.component_spriteRender.color = tmpColor;
			}
		}
	}

	public bool IsFilled {
		get{
			return this.isFilled;
		}
		set{
			this.isFilled = value;
		}
	}
	public Vector2 GetPosition{
		get{
			this.pos = this.transform.position;
			return this.pos;
		}
	}
	public void SetPosition(Vector2 newPosition){
		this.transform.position = newPosition;
	}

	/// <summary>
	/// Fetches the renderer if Start has not run yet, then flips its enabled state, so two calls
	/// restore the original visibility.
	/// </summary>
	public void EnableDisableSpriteRenderComponent(){
		if (this.component_spriteRender == null) {
			this.component_spriteRender = this.GetComponent<SpriteRenderer> ();
		}
		if (this.component_spriteRender.enabled) {
			this.component_spriteRender.enabled = false;
		} else {
			this.component_spriteRender.enabled = true;
		}
	}

	public void InitializeSlot(Vector2 _initialPosition, bool _isFilled) {
		SetPosition (_initialPosition);
		IsFilled = (_isFilled);
		EnableDisableSpriteRenderComponent ();
	}

	/// <summary>
	/// Marks the slot filled, but unlike FillIt it leaves currentColor, the Row and the store
	/// untouched.
	/// </summary>
	public void Highlight(Color colorTofill){
		this.component_spriteRender.color = colorTofill;
		this.IsFilled = true;
	}

	public void FillIt(Color colorTofill, Sprite sp){
		this.IsFilled = true;
		// Stopping the bounce first resets the scale to one before the slot is recolored.
		if (this.isBouncing) {
			this.StopBounce ();
		}
		this.component_spriteRender.color = colorTofill;
		this.currentColor = colorTofill;
		this.component_spriteRender.sprite = sp;
		this.GetComponentInParent<Row> ().FillInRow (this.gameObject);
		this.AddPT ();
		if (!Singleton<GameManager>.Instance.isTutorial) {
			Singleton<GameManager>.Instance.AddFilled_toStore (this.gameObject.name, this.currentColor);
		}
	}

	public void FillItAtStart(Color  c){
		// Color.clear means no color was saved, so the slot stays empty and its name is removed
		// from the store.
		if (c == Color.clear) {
			this.isFilled = false;
			Singleton<GameManager>.Instance.SendMessage ("RemoveFilled_toStore", this.gameObject.name);
			return;
		}

		this.IsFilled = true;
		if (this.isBouncing) {
			this.StopBounce ();
		}
		this.component_spriteRender.color = c;
		this.currentColor = c;
		this.component_spriteRender.sprite = ObjectsHandler.objects.sprite_dot;
		this.GetComponentInParent<Row> ().FillInRow (this.gameObject);
	}

	private void AddPT(){
		if (!Singleton<GameManager>.Instance.isTutorial) {
			ObjectsHandler.objects.Points.SendMessage ("AddPoint");
		}
	}

	public void SetCoulumn(GameObject c){
		this.column = c;
		this.GetComponentInChildren<Segments> ().SetSprite (this.integer_row, this.integer_col);

	}

	public void EmptyIt(){
		// Emptying runs 0.5 seconds later, so a FillIt made in that window is undone when the
		// delayed call fires.
		Invoke ("MadeEmptyWithDelay", 0.5f);
	}

	private void MadeEmptyWithDelay(){
		this.IsFilled = false;
		this.component_spriteRender.color = this.startColor;
		this.component_spriteRender.sprite = this.spriteEmpty;
		this.GetComponentInParent<Row> ().RemoveFromRow (this.gameObject);
		if (!Singleton<GameManager>.Instance.isTutorial) {
			Singleton<GameManager>.Instance.SendMessage ("RemoveFilled_toStore", this.gameObject.name);
		}
	}

	public void SetColliderEnable(GameObject _matrix){
		this.GetComponent<CircleCollider2D> ().enabled = true;
		this.matrix = _matrix;
	}

	public void ActiveSegment(int ZerorightOneLeft){
		this.GetComponentInChildren<Segments> ().ActiveSegment (this.currentColor, ZerorightOneLeft);
	}

	public void DeActiveSegment(int ZerorightOneLeft){
		this.GetComponentInChildren<Segments> ().DeactiveSegment (ZerorightOneLeft);
	}

	public void StartBounce(){
		// The guard keeps repeated calls from stacking ping-pong tweens between the current scale
		// and 1.7.
		if (!this.isBouncing) {
			this.isBouncing = true;
			iTween.ScaleTo(this.gameObject, iTween.Hash("scale",this.vectorZoom, "time", 0.2f, "looptype", iTween.LoopType.pingPong));
		}
	}

	public void StopBounce(){
		if (this.isBouncing) {
			this.isBouncing = false;
			// The scale is reset after stopping because the stopped tween leaves it partway.
			iTween.Stop (this.gameObject);
			this.transform.localScale = Vector3.one;
		}
	}
}
