// NGUI replacement: clicks (UICamera, UIEventListener), event delegates and tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    public static List<UICamera> list = new List<UICamera>();
    /// <summary>The camera that sent the current event.</summary>
    public static UICamera current;
    /// <summary>The object under the touch or mouse.</summary>
    public static GameObject hoveredObject;

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    /// <summary>Sends the event to the scripts of the object, as a touch on it does.</summary>
    public static void Notify(GameObject go, string funcName, object obj = null)
    {
        if (go == null) return;
        current = list.Count > 0 ? list[0] : null;
        hoveredObject = go;
        go.SendMessage(funcName, obj);
        hoveredObject = null;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    /// <summary>The object's listener, added the first time it is asked for.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] private MonoBehaviour mTarget;
    [SerializeField] private string mMethodName;
    private Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
        mTarget = call.Target as MonoBehaviour;
        mMethodName = call.Method.Name;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public MonoBehaviour target
    {
        get { return mTarget; }
    }

    public string methodName
    {
        get { return mMethodName; }
    }

    public void Execute()
    {
        if (mCallback != null) mCallback();
        else if (mTarget != null) Engine.Call(mTarget, mMethodName);
    }

    /// <summary>The same call aimed at the object that map gives for the target, for a copied tree.</summary>
    internal EventDelegate Retarget(Func<object, object> map)
    {
        MonoBehaviour target = mTarget == null ? null : map(mTarget) as MonoBehaviour;
        if (ReferenceEquals(target, mTarget)) return this;
        if (mCallback == null) return new EventDelegate(target, mMethodName);
        return new EventDelegate((Callback)Delegate.CreateDelegate(typeof(Callback), target, mCallback.Method));
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate found = list.Find(d => d.mCallback == callback);
        if (found != null) return found;
        EventDelegate made = new EventDelegate(callback);
        list.Add(made);
        return made;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}

/// <summary>A tween moves its value from "from" to "to" over its duration while it plays.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    [SerializeField] private float mFactor;
    private float mDirection = 1f;

    protected UITweener()
    {
        enabled = false;
    }

    void Update()
    {
        mFactor = Mathf.Clamp01(mFactor + mDirection * Time.unscaledDeltaTime / Mathf.Max(duration, 0.0001f));
        OnUpdate(mFactor);
        if (mDirection > 0 ? mFactor >= 1f : mFactor <= 0f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    public void Play(bool forward = true)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void ResetToBeginning()
    {
        mFactor = mDirection > 0 ? 0f : 1f;
        OnUpdate(mFactor);
    }

    /// <summary>Sets the tweened value; a tween whose value nothing reads sets none.</summary>
    protected virtual void OnUpdate(float factor)
    {
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>Plays, finishes and resets; the alpha it would set is read by nothing.</summary>
public class TweenAlpha : UITweener
{
}

/// <summary>Plays, finishes and resets; the colour it would set is read by nothing.</summary>
public class TweenColor : UITweener
{
}
