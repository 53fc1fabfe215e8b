// AppsFlyer stand-in (a tracking service, not rebuilt): each tracking call writes its event to the log.
using UnityEngine;

public static class AppsFlyer
{
    public static void trackLevelAchievedEvent(string level, string score)
    {
        Debug.Log("AppsFlyer af_level_achieved level=" + level + " score=" + score);
    }

    public static void trackPurchaseEvent(string contentId, string contentType, string revenue, string currency)
    {
        Debug.Log("AppsFlyer af_purchase content_id=" + contentId + " content_type=" + contentType + " revenue=" + revenue + " currency=" + currency);
    }

    public static void trackTutorialCompletionEvent(string success, string contentId)
    {
        Debug.Log("AppsFlyer af_tutorial_completion success=" + success + " content_id=" + contentId);
    }
}
