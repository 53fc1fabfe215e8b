/*
 * Holds the player's own server as set by Seed; until Seed runs, GetSelfServerVO gives null.
 */
using GKClient;
using SELSAVIO.MVC;

public class ServerProxy : Proxy
{
    public new const string NAME = "ServerProxy";

    private ServerVO self;

    public ServerProxy() : base(NAME)
    {
    }

    public static ServerProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as ServerProxy; }
    }

    public void Seed(ServerVO server)
    {
        // Each call replaces the stored server.
        self = server;
    }

    /// <summary>The player's own kingdom's server.</summary>
    public ServerVO GetSelfServerVO()
    {
        return self;
    }
}
