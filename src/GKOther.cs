using UnityEngine;

public static class GKOther
{
    /// <summary>Lets the device's other views show over the game's surface view.</summary>
    public static void SurfaceViewSetZOrderNotTop()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(NativeInvoke.nativeClassName))
        {
            jc.CallStatic("SurfaceViewSetZOrderNotTop");
        }
    }
}
