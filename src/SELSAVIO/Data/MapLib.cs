using UnityEngine;

namespace SELSAVIO.Data
{
    /// <summary>
    /// The map's tile library, an asset loaded from Resources by name.
    /// </summary>
    public class MapLib : ScriptableObject
    {
    }
}
