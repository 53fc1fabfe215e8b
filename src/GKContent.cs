using UnityEngine;

/// <summary>
/// What a window shows; the frame manager puts it into its window.
/// </summary>
public class GKContent : MonoBehaviour
{
    public GKWindow window { get; set; }
}
