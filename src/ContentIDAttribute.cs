using System;

/// <summary>
/// The content id a content's prefab is opened by.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class ContentIDAttribute : Attribute
{
    public ContentIDAttribute(string id)
    {
        this.id = id;
    }

    public string id;
}
