using UnityEngine;

namespace SELSAVIO.MVC
{
    /// <summary>
    /// A row of a GKListView; rows of the same Type are reused.
    /// </summary>
    public interface IListItem
    {
        string Type { get; }
        GameObject gameObject { get; }
    }
}
