/*
 * Holds static tables shared across the game. These are the eleven piece colours, indexed by
 * ChangePiece.GetColor, text colours, piece types, and the shape of each of the 28 real piece
 * indices.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Constants
{
    public static List<Color> colors_piece = new List<Color>() { NewColor(253, 95, 66), NewColor(254, 149, 38), NewColor(255, 219, 90),
    NewColor(139, 251, 120), NewColor(229, 230, 231),   NewColor(91, 237, 200), NewColor(47, 215, 252), NewColor(253, 48, 106),
    NewColor(237, 82, 182), NewColor(198, 78, 249), NewColor(200, 200, 204) };

		
		public static List<Color> colors_texts = new List<Color>() { NewColor(215, 245, 239), NewColor(255, 229, 0), NewColor(7, 247, 196)};
		public static Color color_newPiece_emptySlot = Color.clear;
		public static List<int> list_pieceType = new List<int>(){0,1,2,3,4,5,6,7,8,9};
		
	
    /// <summary>
    /// Entry n lists the active cells, 0 to 8 row by row, of the 3x3 shape for real piece index n.
    /// E.g. entry 8 is {3,4,5}, the cells ChangePiece shows when indexToPass is 8.
    /// </summary>
    public static List<List<int>> list_list_indexActive = new List<List<int>>() { 
    new List<int> {0,2,4,7},new List<int> {0,4,5,6},new List<int> {1,4,6,8},new List<int> {2,3,4,8},//0-3
    new List<int> {0,1,2,3,6},new List<int> {0,3,6,7,8},new List<int> {2,5,6,7,8},new List<int> {0,1,2,5,8},//4-7
    new List<int> {3,4,5},new List<int> {1,4,7},//8-9
    new List<int> {0,2,3,5,7},new List<int> {0,1,5,6,7},new List<int> {1,3,5,6,8},new List<int> {1,2,3,7,8},//10-13
    new List<int> {4},//14
    new List<int> {1,4,6,7,8},new List<int> {0,3,4,5,6},new List<int> {0,1,2,4,7},new List<int> {2,3,4,5,8},new List<int> {0,1,4,7,8},//15-19
    new List<int> {2,3,4,5,6},new List<int> {1,2,4,6,7},//20-21
    new List<int> {0,3,4,5,8},new List<int> {1,3,4,5,7},//22-23
    new List<int> {0,2,3,4,5,6,8},//24
    new List<int> {0,1,2,4,6,7,8},new List<int> {3,5},//25-26
    new List<int> {1,7},//27
    };

    public static float alphaGameOver = 0.3f;

    /// <summary>
    /// Scales 0-255 channel values into Unity's 0-1 range with alpha 1, e.g. 255 becomes 1.0 and 51
    /// becomes 0.2.
    /// </summary>
    public static Color NewColor(float R, float G, float B)
    {
        return new Color(R / 255, G / 255, B / 255);
    }
}
