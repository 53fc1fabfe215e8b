using UnityEngine;

/// <summary>
/// Opens and closes the dialogs: a window named after the dialog, holding one content prefab.
/// </summary>
public class GKFrameManager : MonoBehaviour
{
    private static GKFrameManager instance;

    /// <summary>The manager on the UI root, which is made with its camera the first time it is asked for.</summary>
    public static GKFrameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("UIRoot", typeof(UIRoot), typeof(UICamera)).AddComponent<GKFrameManager>();
            }
            return instance;
        }
    }

    public GKContent Show(string dialogName, string contentId, object data)
    {
        Hide(dialogName);
        GKWindow window = Instantiate(Resources.Load<GameObject>("Prefabs/window")).GetComponent<GKWindow>();
        window.name = dialogName;
        window.transform.SetParent(transform, false);
        GameObject go = Instantiate(Resources.Load<GameObject>("Prefabs/" + contentId));
        go.name = contentId;
        go.transform.SetParent(window.transform, false);
        GKContent content = go.GetComponent<GKContent>();
        content.window = window;
        __RegisterMediator register = go.GetComponent<__RegisterMediator>();
        if (register != null) register.mediator.Create(data);
        return content;
    }

    public void Hide(string dialogName)
    {
        Transform window = transform.Find(dialogName);
        if (window != null) window.GetComponent<GKWindow>().CloseWindow();
    }
}
