using SELSAVIO.MVC;
using UnityEngine;

namespace SELSAVIO
{
    public abstract class ViewListItem : MonoBehaviour, IListItem
    {
        public abstract string Type { get; }

        /// <summary>The row's index in its list.</summary>
        public int ItemIndex { get; set; }

        /// <summary>Called once when the list makes the row from its template.</summary>
        public virtual void initUI()
        {
            ExtraMethods.Reset(transform);
        }
    }
}
