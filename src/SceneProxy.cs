/*
 * Tracks whether the city or the map is shown, starting in the city, and turns the world map's
 * object on or off to match.
 */
using SELSAVIO.MVC;

/// <summary>
/// Whether the city or the map is shown.
/// </summary>
public class SceneProxy : Proxy
{
    public new const string NAME = "SceneProxy";

    private SceneState state = SceneState.CITY;

    public SceneProxy() : base(NAME)
    {
    }

    public static SceneProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as SceneProxy; }
    }

    public bool inCity()
    {
        return state == SceneState.CITY;
    }

    public void ChangeScene(SceneState scene, bool showLoading)
    {
        state = scene;
        // The map object is active only for MAP, so switching to CITY hides it.
        MainGame.Instance.map.gameObject.SetActive(scene == SceneState.MAP);
    }
}
