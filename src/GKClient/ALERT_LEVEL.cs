/*
 * Alert severity; its lower-case name picks the alert's icon sprite.
 */
namespace GKClient
{
    public enum ALERT_LEVEL
    {
        NOTICE
    }
}
