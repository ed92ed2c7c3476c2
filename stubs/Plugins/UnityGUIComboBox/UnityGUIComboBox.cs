// Headless stand-in for the UnityGUIComboBox drop-down control: keeps the selected index; nothing is drawn.
// Nothing picks an item, so List returns the kept index (the first item).
using UnityEngine;

public class UnityGUIComboBox
{
    public int SelectedItemIndex;

    public int GetSelectedItemIndex()
    {
        return SelectedItemIndex;
    }

    public int List(Rect rect, string buttonText, GUIContent[] listContent, GUIStyle listStyle)
    {
        return SelectedItemIndex;
    }
}
