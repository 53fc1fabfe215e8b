/*
 * Lays out numOfRows cells side by side along x, spaced cellWidth apart, and recycles them.
 * ReloadData deactivates every current cell into the reuse pool, then asks itemForRowAtIndexPath
 * for each index. That callback can take a pooled cell from DequeueReusableItem or make a new one
 * with CreateNewItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SELSAVIO.MVC
{
    /// <summary>
    /// A scrolling row of cells. ReloadData asks numOfRows and itemForRowAtIndexPath for the rows;
    /// rows that go out are kept for reuse by their Type.
    /// </summary>
    public class GKListView : MonoBehaviour
    {
        public UIScrollView dragPanel;
        public float cellWidth = 120f;

        public Func<GKListView, int, IListItem> itemForRowAtIndexPath;
        public Func<GKListView, int> numOfRows;

        private readonly List<IListItem> items = new List<IListItem>();
        private readonly List<IListItem> reusable = new List<IListItem>();

        public List<IListItem> ItemList
        {
            get { return items; }
        }

        public void ReloadData()
        {
            foreach (IListItem item in items)
            {
                item.gameObject.SetActive(false);
                reusable.Add(item);
            }
            items.Clear();
            // Both callbacks must be set before ReloadData runs; the count is read once per
            // reload.
            int count = numOfRows(this);
            for (int i = 0; i < count; i++)
            {
                IListItem item = itemForRowAtIndexPath(this, i);
                item.gameObject.SetActive(true);
                // Cell i sits at i times cellWidth; with the default of 120, index 3 sits at x
                // 360.
                item.gameObject.transform.localPosition = new Vector3(i * cellWidth, 0, 0);
                items.Add(item);
            }
        }

        public IListItem DequeueReusableItem(string type)
        {
            // When no pooled cell has that type, Find gives null, removing null does nothing, and
            // null is returned.
            IListItem item = reusable.Find(i => i.Type == type);
            reusable.Remove(item);
            return item;
        }

        public ViewListItem CreateNewItem(ViewListItem template)
        {
            ViewListItem item = Instantiate(template);
            item.transform.SetParent(dragPanel.transform, false);
            item.initUI();
            return item;
        }

        /// <summary>Scrolls back to the first row.</summary>
        public void ResetPosition()
        {
            dragPanel.transform.localPosition = Vector3.zero;
        }
    }
}
