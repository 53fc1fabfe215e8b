namespace GKClient
{
    /// <summary>
    /// A kingdom's server.
    /// </summary>
    public class ServerVO
    {
        public string kingdomName;
    }
}
