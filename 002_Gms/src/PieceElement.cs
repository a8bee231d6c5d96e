/*
 * Controls one cell of a piece's 3x3 sprite grid. StartPos places the cell according to its
 * GameObject name, and that start position is stored. Update restores the position while the
 * parent Piece is dragged in the centre and stops pulsing once the game is over. SetActive shows
 * and colours the cell from an index band and copies the colour onto the parent Piece. Pulse and
 * StopPulse run and cancel a looping iTween scale, guarded by isPulsing.
 */
using System.Collections.Generic;
using UnityEngine;


public class PieceElement : MonoBehaviour {
	
	public SpriteRenderer sP;

    /// <summary>
    /// Grid spacing in local units; for example, the element named "5" is placed at (15, 0).
    /// </summary>
    private int space = 15;

    /// <summary>
    /// Set by StartPos, returned by GET_Vector_StartLocalPosition, and restored by Update during
    /// drags.
    /// </summary>
    private Vector3 vector_localPositionAtStart;

    public SpriteRenderer shadow;

    private List<Vector3> list_vector_scale;

    /// <summary>
    /// Peak scale of the pulse; iTween ping-pongs between the current scale and this value.
    /// </summary>
    private Vector3 PulseVector = new Vector3(1.4f, 1.4f, 1.4f);
    private float timePulse = 0.2f;

    private bool isPulsing;

    void Start()
    {
        list_vector_scale = new List<Vector3>(){
		                                        Vector3.one,
		                                        Vector3.one
		                                    };
        // Overwrites any sP assigned in the Inspector with this object's own SpriteRenderer.
        sP = GetComponent<SpriteRenderer>();
        isPulsing = false;
    }


    void Update()
    {
        // While the parent Piece is dragging and moving in the centre, any drift of this cell from
        // its recorded offset is undone each frame.
        if (GetComponentInParent<Piece>().isDragging && GetComponentInParent<Piece>().isMovingInTheCenter && transform.localPosition != vector_localPositionAtStart)
        {
            transform.localPosition = vector_localPositionAtStart;
        }

        // Ending the pulse on game over puts the scale back to one.
        if(Singleton<GameManager>.Instance.isGameOver && isPulsing)
        {
            StopPulse();
        }
    }

    public void SetStartPosition()
    {
        DeActive();
        StartPos();
    }


    #region SHADOW
    public void ShadowState(bool isToShow)
    {
        shadow.enabled = isToShow;
    }
    #endregion
    public void StartPos()
    {
        // Names "0"–"8" fill rows from y = -15 up to y = 15, left to right; any name other than
        // "0"–"7" falls through to (15, 15).
        if (name == "0")
        {
            transform.localPosition = new Vector2((-1 * space), (-1 * space));
        }
        else if (name == "1")
        {
            transform.localPosition = new Vector2(0, (-1 * space));
        }
        else if (name == "2")
        {
            transform.localPosition = new Vector2((1 * space), (-1 * space));
        }
        else if (name == "3")
        {
            transform.localPosition = new Vector2((-1 * space), 0);
        }
        else if (name == "4")
        {
            transform.localPosition = new Vector2(0, 0);
        }
        else if (name == "5")
        {
            transform.localPosition = new Vector2((1 * space), 0);
        }
        else if (name == "6")
        {
            transform.localPosition = new Vector2((-1 * space), (1 * space));
        }
        else if (name == "7")
        {
            transform.localPosition = new Vector2(0, (1 * space));
        }
        else
        {
            transform.localPosition = new Vector2((1 * space), (1 * space));
        }

        // Captured after placement so that Update and callers see the laid-out offset.
        vector_localPositionAtStart = transform.localPosition;
    }

    public Vector3 GET_Vector_StartLocalPosition()
    {
        return vector_localPositionAtStart;
    }

    public void SetActive(int indexToGet)
	{
		// Acts only on a hidden cell, so a visible cell keeps its colour even if a different index
		// is passed.
		if(!sP.enabled)
		{
            sP.enabled = true;
            sP.color = GetColor(indexToGet);
            // Keeps the parent Piece's currentColor equal to the colour of the cell most recently
            // activated.
            if (GetComponentInParent<Piece>().currentColor != sP.color)
            {
                GetComponentInParent<Piece>().currentColor = sP.color;
            }

		}
	}

    public Color GetColor(int indexToGet)
    {
        // Index bands: 0–3, 4–7, 8–9, 10–13, 14, 15–18, 19–20, 21–22, 23, 24–25 map to colours
        // 0–9, and 26 or more maps to 10; for example, 12 gives colors_piece[3], and negative
        // indices give colors_piece[0].
        if (indexToGet < 4)
        {
            return Constants.colors_piece[0];
        }
        else if (indexToGet >= 4 && indexToGet < 8)
        {
            return Constants.colors_piece[1];
        }
        else if (indexToGet >= 8 && indexToGet < 10)
        {
            return Constants.colors_piece[2];
        }
        else if (indexToGet >= 10 && indexToGet < 14)
        {
            return Constants.colors_piece[3];
        }
        else if (indexToGet == 14)
        {
            return Constants.colors_piece[4];
        }
        else if (indexToGet >= 15 && indexToGet < 19)
        {
            return Constants.colors_piece[5];
        }
        else if (indexToGet >= 19 && indexToGet < 21)
        {
            return Constants.colors_piece[6];
        }
        else if (indexToGet >= 21 && indexToGet < 23)
        {
            return Constants.colors_piece[7];
        }
        else if (indexToGet == 23)
        {
            return Constants.colors_piece[8];
        }
        else if (indexToGet >= 24 && indexToGet < 26)
        {
            return Constants.colors_piece[9];
        }
        else
        {
            return Constants.colors_piece[10];
        }
    }

	public void DeActive()
	{
		if(sP.enabled)
		{
			sP.enabled = false;
		}
	}

	public Color GetColor()
	{
		return sP.color;
	}

    public void Pulse()
    {
        if(!isPulsing)
        {
            // Loops the scale up to PulseVector over 0.2 s and back indefinitely, and names
            // StartPulse as the start callback.
            iTween.ScaleTo(gameObject, iTween.Hash("scale", PulseVector, "time", timePulse, "looptype", iTween.LoopType.pingPong, "onstart", "StartPulse"));
            isPulsing = true;
        }
    }

    void StartPulse()
    {
        isPulsing = true;
    }

    public void StopPulse()
    {
        if(isPulsing)
        {
            // The scale is reset after stopping, because the tween halts wherever the pulse was.
            iTween.Stop(gameObject);
            isPulsing = false;
            gameObject.transform.localScale = Vector3.one;
        }
    }
}
