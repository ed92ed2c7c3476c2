// Headless stand-in for the UnityGUIComboBox drop-down control: keeps the selected index; nothing is drawn.
// Nothing picks an item, so List notes its Rect and items and returns the kept index (the first item).
using System.Collections.Generic;
using UnityEngine;

public class UnityGUIComboBox
{
    class Choice { public Vector2 point; public int index; public string text; }

    static readonly List<Choice> pending = new List<Choice>();

    public int SelectedItemIndex;
    public Rect LastRect;
    public GUIContent[] LastItems;

    public int GetSelectedItemIndex()
    {
        return SelectedItemIndex;
    }

    public int List(Rect rect, string buttonText, GUIContent[] listContent, GUIStyle listStyle)
    {
        LastRect = rect;
        LastItems = listContent;
        Choice c = pending.Find(p => p.point.x >= rect.x && p.point.x < rect.x + rect.width && p.point.y >= rect.y && p.point.y < rect.y + rect.height);
        if (c != null)
        {
            pending.Remove(c);
            int i = c.index;
            if (c.text != null)
                i = System.Array.FindIndex(listContent, g => g.text == c.text);
            if (i >= 0 && i < listContent.Length) SelectedItemIndex = i;
        }
        return SelectedItemIndex;
    }
}
