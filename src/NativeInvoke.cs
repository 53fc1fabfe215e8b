using UnityEngine;

/// <summary>
/// The game's own calls into the device.
/// </summary>
public static class NativeInvoke
{
    public const string unityPlayerClassName = "com.unity3d.player.UnityPlayer";
    public const string nativeClassName = "com.elvaza.rok.soltebex.NativeInvoke";

    public static void NativeWXRegisterApp()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(nativeClassName))
        {
            jc.CallStatic("WXRegisterApp");
        }
    }
}
