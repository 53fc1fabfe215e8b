using System;
using UnityEngine;

namespace SELSAVIO.AssetBundles
{
    /// <summary>
    /// The assets downloaded in bundles, kept under Resources/AssetBundles; an asset it does not
    /// hold gives null.
    /// </summary>
    public class Bundles
    {
        private static Bundles instance;

        public static Bundles Instance
        {
            get
            {
                if (instance == null) instance = new Bundles();
                return instance;
            }
        }

        public void LoadAsset(UnityEngine.Object owner, string assetName, Type type, Action<UnityEngine.Object> callback, string bundleName, bool unload)
        {
            callback(Resources.Load("AssetBundles/" + assetName, type));
        }
    }
}
