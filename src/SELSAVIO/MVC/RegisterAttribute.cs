using System;

namespace SELSAVIO.MVC
{
    /// <summary>
    /// Names the mediator that __RegisterMediator creates for a content.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(Type mediator)
        {
            this.mediator = mediator;
        }

        public Type mediator;
    }
}
