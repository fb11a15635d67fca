// Stand-in for System.Windows.Interactivity's Behavior<T>: an object attached to one element, told
// when it is attached and detached.
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : Animatable where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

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
