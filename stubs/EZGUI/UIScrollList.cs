// Stand-in for EZ GUI's UIScrollList, with the members this project's modified EZ GUI added
// (m_nArrayHeight, m_nCurScoll, IsStarted, GetItemIdx, ScorllX, Scorll, GetScrollValue, GetItemCount):
// an ordered list of items parented under the list, a selection, and a scroll position. Own code,
// written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour, IUIObject
{
    // Items per column of a grid list, and the first visible column.
    public int m_nArrayHeight = 1;
    public int m_nCurScoll;
    readonly List<IUIListObject> items = new List<IUIListObject>();
    bool started;
    float scrollPos;

    public IUIListObject SelectedItem { get; set; }

    public int Count { get { return items.Count; } }

    void Start() { started = true; }

    public bool IsStarted() { return started; }

    public int GetItemCount() { return items.Count; }

    // The item at index, or null past the end.
    public IUIListObject GetItem(int index) { return index >= 0 && index < items.Count ? items[index] : null; }

    // The index of the item whose object has that name, or -1.
    public int GetItemIdx(string itemName)
    {
        for (int i = 0; i < items.Count; i++)
            if (items[i].gameObject.name == itemName) return i;
        return -1;
    }

    // The object becomes a list item (its button a UIListButton), as the list's item prefabs are.
    public void AddItem(GameObject item) { InsertItem((IUIListObject)item.GetComponent(typeof(IUIListObject)), items.Count); }

    public void InsertItem(IUIListObject item, int position)
    {
        items.Insert(position, item);
        item.gameObject.transform.parent = transform;
        // An item taken out and kept (RemoveItem without destroying) was hidden; it shows with the list again.
        if (!item.gameObject.active) item.gameObject.SetActiveRecursively(gameObject.active);
        Renumber();
    }

    public void RemoveItem(IUIListObject item, bool doDestroy) { RemoveItem(items.IndexOf(item), doDestroy); }

    public void RemoveItem(int index, bool doDestroy)
    {
        if (index < 0 || index >= items.Count) return;
        IUIListObject item = items[index];
        items.RemoveAt(index);
        if (item == SelectedItem) SelectedItem = null;
        item.gameObject.transform.parent = null;
        UIListButton button = item as UIListButton;
        if (button != null) button.list = null;
        if (doDestroy) Destroy(item.gameObject);
        else item.gameObject.SetActiveRecursively(false);
        Renumber();
    }

    public void ClearList(bool destroy)
    {
        while (items.Count > 0) RemoveItem(items.Count - 1, destroy);
    }

    void Renumber()
    {
        for (int i = 0; i < items.Count; i++)
        {
            UIListButton button = items[i] as UIListButton;
            if (button == null) continue;
            button.list = this;
            button.index = i;
        }
    }

    // Scrolls so that the column is the first one shown.
    public void ScorllX(int columns) { m_nCurScoll = columns; }

    // The scroll position, 0 (start) to 1 (end).
    public void Scorll(float pos) { scrollPos = pos; }

    public float GetScrollValue() { return scrollPos; }
}
