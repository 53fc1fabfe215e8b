using SELSAVIO.MVC;

/// <summary>
/// The mediator of a window's content: created and registered with it, removed when it is
/// destroyed.
/// </summary>
public abstract class GKContentMediator : Mediator
{
    public const string NAME = "GKContentMediator";

    protected GKContentMediator(string name, object viewComponent) : base(name, viewComponent)
    {
    }

    /// <summary>Called once by the frame manager with the data the window was opened with.</summary>
    protected abstract void OnCreate(object data);

    public void Create(object data)
    {
        OnCreate(data);
    }

    protected void SetTitle(string title)
    {
        (ViewComponent as GKContent).window.SetTitle(title);
    }
}
