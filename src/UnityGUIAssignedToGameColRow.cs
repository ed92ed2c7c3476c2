/*
 * Draws three drop-downs, for game assignment, column count and row count, laid out on a 480×800
 * grid and scaled to the actual screen. Each frame it reads every control's current index, draws
 * the control with that item's text as its label, and stores the returned index in a static field
 * other code can read. The stored values are positions in the item arrays, not the numbers shown.
 */
using System.Collections.Generic;
using UnityEngine;
using DataContracts;

public class UnityGUIAssignedToGameColRow : MonoBehaviour
{
    /* combo properties */
    public static int selectedAssignedToGame = 0;
    /// <summary>
    /// Index into comboBoxListCol, not a column count: index 3 means the "7" entry.
    /// </summary>
    public static int selectedCol = 0;
    /// <summary>
    /// Index into comboBoxListRow: index 1 means the "7" entry.
    /// </summary>
    public static int selectedRow = 0;

    public static GUIContent[] comboBoxListAssignedToGame;
    public static GUIContent[] comboBoxListCol;
    public static GUIContent[] comboBoxListRow;

    private float rx;
    private float ry;
    private UnityGUIComboBox comboBoxControlAssignedToGame = new UnityGUIComboBox();
    private UnityGUIComboBox comboBoxControlCol = new UnityGUIComboBox();
    private UnityGUIComboBox comboBoxControlRow = new UnityGUIComboBox();
    private GUIStyle listStyle = new GUIStyle();

    void Start()
    {
		// The integer screen size divided by a float gives a float ratio, for example 1080 / 480 =
		// 2.25; it is computed only once, in Start.
		rx = Screen.width / SetupPuzzlePacksGlobal.native_width;
		ry = Screen.height / SetupPuzzlePacksGlobal.native_height;

        comboBoxListAssignedToGame = new GUIContent[]
		{
			new GUIContent("All"), new GUIContent("Assigned"), new GUIContent("Unassigned")
		};
        comboBoxListCol = new GUIContent[]
        {
            new GUIContent("0"), new GUIContent("5"), new GUIContent("6"), new GUIContent("7"), new GUIContent("8"),
            new GUIContent("9"), new GUIContent("10")
        };
        comboBoxListRow = new GUIContent[]
        {
            new GUIContent("0"), new GUIContent("7"), new GUIContent("8"), new GUIContent("9"), new GUIContent("10"),
            new GUIContent("11"), new GUIContent("12"), new GUIContent("13"), new GUIContent("14"), new GUIContent("15"),
            new GUIContent("16")
        };
        // Make a GUIStyle that has a hover/onHover background texture to indicate highlighted items
        listStyle.normal.textColor = Color.white;
        // The same texture serves as the hover and onHover background, so hovered list items are
        // drawn with a background.
        Texture2D texture = new Texture2D(2, 2);
        listStyle.hover.background = texture;
        listStyle.onHover.background = texture;
        listStyle.padding.left = listStyle.padding.right = listStyle.padding.top = listStyle.padding.bottom = 2;
    }

    void OnGUI()
    {
        // Lower depth values draw on top, so this GUI sits behind controls with a depth below 2.
        GUI.depth = 2;
        // Scaling by rx and ry lets every Rect below use 480×800 coordinates.
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
        // ASSIGNED TO GAME
        selectedAssignedToGame = comboBoxControlAssignedToGame.GetSelectedItemIndex();
        // The index read just before picks the label text, and List returns the possibly changed
        // index, which replaces it.
        selectedAssignedToGame = comboBoxControlAssignedToGame.List(new Rect(10, 160, 110, 20),
            comboBoxListAssignedToGame[selectedAssignedToGame].text, comboBoxListAssignedToGame, listStyle);  // Draw the selected item in the list box style
        // Labels sit 20 units above their drop-downs, at y 140 over y 160.
        GUI.Label(new Rect(10, 140, 100, 21), "Game Assigned");

        // COLUMN
        selectedCol = comboBoxControlCol.GetSelectedItemIndex();
        // Reading comboBoxListCol[selectedCol] requires the control's index to stay within the
        // seven column entries.
        selectedCol = comboBoxControlCol.List(new Rect(130, 160, 160, 20),
          comboBoxListCol[selectedCol].text, comboBoxListCol, listStyle);  // Draw the selected item in the list box style
        GUI.Label(new Rect(130, 140, 150, 21), "Cols");

        // ROW
        selectedRow = comboBoxControlRow.GetSelectedItemIndex();
        // Reading comboBoxListRow[selectedRow] requires the control's index to stay within the
        // eleven row entries.
        selectedRow = comboBoxControlRow.List(new Rect(300, 160, 160, 20),
          comboBoxListRow[selectedRow].text, comboBoxListRow, listStyle);  // Draw the selected item in the list box style
        GUI.Label(new Rect(300, 140, 100, 21), "Rows");
    }
}
