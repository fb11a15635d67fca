// Stand-in for System.Windows.Interactivity's IAttachedObject and Behavior<T>: an object attached to
// one element, told when it is attached and detached.
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }

        void Attach(DependencyObject dependencyObject);

        void Detach();
    }

    public abstract class Behavior<T> : Animatable, IAttachedObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        DependencyObject IAttachedObject.AssociatedObject => AssociatedObject;

        /// <summary>Attaches to the element, of type T, and calls OnAttached.</summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("O comportamento já está ligado a um elemento.");
            }
            AssociatedObject = (T)dependencyObject;
            OnAttached();
        }

        /// <summary>Calls OnDetaching, then lets the element go.</summary>
        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }
}
