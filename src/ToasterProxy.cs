using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// Shows a short message over the screens; a new one takes the old one's place.
/// </summary>
public class ToasterProxy : Proxy
{
    public new const string NAME = "ToasterProxy";

    public ToasterProxy() : base(NAME)
    {
    }

    public static ToasterProxy Instance
    {
        get { return Facade.Instance.RetrieveProxy(NAME) as ToasterProxy; }
    }

    public void ShowToaster(string text, string icon, float delay)
    {
        Transform root = GKFrameManager.Instance.transform;
        Transform old = root.Find("toaster");
        if (old != null) Object.Destroy(old.gameObject);
        GameObject toaster = new GameObject("toaster", typeof(UISprite), typeof(UILabel));
        toaster.transform.SetParent(root, false);
        toaster.GetComponent<UISprite>().spriteName = icon;
        toaster.GetComponent<UILabel>().text = text;
    }
}
