/*
 * Shows a dialog that lists the data's item ids, one row per id with the player's count, and uses
 * one of an item on the data's dragon when a row's button is clicked. Show stores the data and
 * options, builds the rows, then calls Refresh. Use runs the item use and, once it answers, calls
 * the hooks and then either hides the dialog or refreshes the counts. A single shared instance
 * lives on the frame manager's object, and every row sends its click back to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The item window: the items of its data with the player's counts, each of which can be used.
/// </summary>
public class QuickWindow : MonoBehaviour
{
    public const string DIALOG = "quick_window_dialog";

    public class Data
    {
        public int[] items;
        /// <summary>The dragon the items are used on.</summary>
        public DragonVO dragon;
        /// <summary>Called after each use.</summary>
        public Action onUsed;
        /// <summary>While true, no item can be used.</summary>
        public Func<bool> isFull;
    }

    private static QuickWindow window;
    private Data data;
    private Action callback;
    private bool hideOnUse;
    private readonly List<QuickWindowItem> rows = new List<QuickWindowItem>();

    public static QuickWindow instance
    {
        get
        {
            // Added on first use; Unity's null check also makes this add the component again if it
            // was destroyed.
            if (window == null) window = GKFrameManager.Instance.gameObject.AddComponent<QuickWindow>();
            return window;
        }
    }

    public void Show(string contentId, object data, Action callback = null, bool hideOnUse = false)
    {
        // Throws if data is not a Data; the frame manager still gets the untyped object.
        this.data = (Data)data;
        this.callback = callback;
        this.hideOnUse = hideOnUse;
        GKContent content = GKFrameManager.Instance.Show(DIALOG, contentId, data);
        UIGrid grid = content.GetComponentInChildren<UIGrid>();
        // Drops the previous show's rows from the list, so that Refresh and Use only see the rows
        // built by this call.
        rows.Clear();
        foreach (int id in this.data.items)
        {
            QuickWindowItem row = Instantiate(Resources.Load<GameObject>("Prefabs/quick_window_item")).GetComponent<QuickWindowItem>();
            row.transform.SetParent(grid.transform, false);
            row.itemId = id;
            rows.Add(row);
        }
        grid.Reposition();
        Refresh();
    }

    private void Refresh()
    {
        // With no isFull hook, the window counts as never full.
        bool full = data.isFull != null && data.isFull();
        foreach (QuickWindowItem row in rows)
        {
            row.SetData(ItemProxy.Instance.getPlayerItemCount(row.itemId), !full);
        }
    }

    public void Use(int itemId)
    {
        ItemProxy.Instance.UseItem(itemId, 1, data.dragon, () =>
        {
            if (data.onUsed != null) data.onUsed();
            if (callback != null) callback();
            // Hiding takes priority over refreshing; the refresh below is skipped once the first
            // row's object has been destroyed, which Unity's null check reports as null.
            if (hideOnUse) Hide();
            else if (rows.Count > 0 && rows[0] != null) Refresh();
        });
    }

    public void Hide()
    {
        GKFrameManager.Instance.Hide(DIALOG);
    }
}
