/*
 * Initialises the Android native library with one static Java call, disposing the class handle
 * afterwards.
 */
using UnityEngine;

public static class GKACGames
{
    public const string nativeClassName = "com.elvaza.rok.soltebex.ACGamesNativeLib";

    public static void init()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(nativeClassName))
        {
            jc.CallStatic("init");
        }
    }
}
