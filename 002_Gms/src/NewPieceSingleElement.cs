/*
 * One cell of the next-piece preview. SetColor paints the image and derives isEmpty from whether
 * the color equals the empty-slot constant. Update repaints a cell that was marked empty directly
 * but still shows another color.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewPieceSingleElement : MonoBehaviour
{
    public Image _image;
    public bool isEmpty;
    public Color color_empty;

    // Use this for initialization
    void Start()
    {
        _image = GetComponent<Image>();

        isEmpty = true;
        SetColor(Constants.color_newPiece_emptySlot);
        _image.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        // NextPiece1 sets isEmpty = true without repainting, so this repaints the cell on the next
        // frame.
        if (isEmpty && _image.color != Constants.color_newPiece_emptySlot)
        {
            SetColor(Constants.color_newPiece_emptySlot);
        }
    }


    public void SetColor(Color _color)
    {
        // Any color other than the empty-slot constant marks the cell as filled.
        if (_color != Constants.color_newPiece_emptySlot)
        {
            isEmpty = false;
        }
        else
        {
            isEmpty = true;
        }
        _image.color = _color;
    }
}
