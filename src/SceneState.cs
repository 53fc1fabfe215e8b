/// <summary>
/// The two scenes SceneProxy switches between; it starts in CITY.
/// </summary>
public enum SceneState
{
    CITY,
    MAP
}
