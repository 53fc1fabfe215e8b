namespace GKClient
{
    /// <summary>
    /// A kingdom's server.
    /// </summary>
    public class ServerVO
    {
        public int kid;
        public string kingdomName;
    }
}
