// Android runtime stand-in for com.unity3d.player.UnityPlayer: the current activity, and
// UnitySendMessage, which hands a native answer to a script by object name on the next frame, as
// the engine does.
using UnityEngine;

public class UnityPlayer
{
    public AndroidJavaObject currentActivity()
    {
        return new AndroidJavaObject("android.app.Activity");
    }

    public static void UnitySendMessage(string objectName, string methodName, string message)
    {
        Engine.Post(() =>
        {
            GameObject go = GameObject.Find(objectName);
            if (go != null) go.SendMessage(methodName, message);
        });
    }
}
