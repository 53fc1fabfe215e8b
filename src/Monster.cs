using UnityEngine;

/// <summary>
/// A monster's model on the map.
/// </summary>
public class Monster : MonoBehaviour
{
}
