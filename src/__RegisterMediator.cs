using System;
using System.Reflection;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// Creates the mediator that the content's [Register] names, and removes it with the content.
/// </summary>
public class __RegisterMediator : MonoBehaviour
{
    public GKContentMediator mediator { get; private set; }

    void Awake()
    {
        GKContent content = GetComponent<GKContent>();
        RegisterAttribute register = content.GetType().GetCustomAttribute<RegisterAttribute>();
        mediator = (GKContentMediator)Activator.CreateInstance(register.mediator, new object[] { content });
        Facade.Instance.RegisterMediator(mediator);
    }

    void OnDestroy()
    {
        Facade.Instance.RemoveMediator(mediator.MediatorName);
    }
}
