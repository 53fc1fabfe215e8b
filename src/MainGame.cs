using SELSAVIO.I18N;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// The game's start, as the first scene holds it: the proxies, the listening mediators, the
/// config and strings, the SDK's callback object, and the sign-in.
/// </summary>
public class MainGame : MonoBehaviour
{
    public static MainGame Instance { get; private set; }

    public WorldMap map;

    void Awake()
    {
        Instance = this;
        Facade facade = Facade.Instance;
        Proxy[] proxies =
        {
            new NetProxy(), new AccountProxy(), new ServerProxy(), new PlayerProxy(), new ItemProxy(), new PropertyProxy(),
            new DragonProxy(), new PaymentProxy(), new ToasterProxy(), new GameRewardsProxy(), new SceneProxy(), new MonsterProxy()
        };
        foreach (Proxy proxy in proxies) facade.RegisterProxy(proxy);
        I18n.Load();
        GDSManager gds = GDSManager.Instance;
        map = new GameObject("map", typeof(UILabel)).AddComponent<WorldMap>();
        map.transform.SetParent(transform, false);
        map.gameObject.SetActive(false);
        facade.RegisterMediator(new LoginMediator());
        facade.RegisterMediator(new WorldMapMediator(map));
        facade.RegisterMediator(new DragonStageUpgradeMediator());
        new GameObject("SDKTrackerCallbacks").AddComponent<SDKTrackerCallbacks>();
    }

    void Start()
    {
        GKPlatform.Instance.Login();
    }
}
