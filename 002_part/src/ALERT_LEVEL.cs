namespace GKClient
{
    public enum ALERT_LEVEL
    {
        NOTICE,
        WARNING,
        ERROR
    }
}
