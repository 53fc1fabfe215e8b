/*
 * Keeps named wait indicators as child objects of a single component added to the frame manager's
 * object. Showing a name that is already present does nothing. Hiding destroys the named child if
 * one is found and then runs onHidden whether or not it was.
 */
using System;
using UnityEngine;

namespace SELSAVIO.Net
{
    /// <summary>
    /// The named "please wait" indicators over the screens.
    /// </summary>
    public class NetIndicatorManager : MonoBehaviour
    {
        private static NetIndicatorManager instance;

        public static NetIndicatorManager Instance
        {
            get
            {
                if (instance == null) instance = GKFrameManager.Instance.gameObject.AddComponent<NetIndicatorManager>();
                return instance;
            }
        }

        public void ShowCustomIndicator(string name)
        {
            // The name is the only key, so two callers that use the same name share one indicator.
            if (transform.Find(name) != null) return;
            GameObject indicator = new GameObject(name, typeof(UISprite));
            indicator.GetComponent<UISprite>().spriteName = "net_indicator";
            indicator.transform.SetParent(transform, false);
        }

        public void HIdeCustomIndicator(string name, Action onHidden)
        {
            Transform indicator = transform.Find(name);
            if (indicator != null) Destroy(indicator.gameObject);
            if (onHidden != null) onHidden();
        }
    }
}
