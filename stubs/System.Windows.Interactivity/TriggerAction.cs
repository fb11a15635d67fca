// Stand-in for System.Windows.Interactivity's TriggerAction<T>: an action attached to one element,
// whose Invoke a trigger calls with the trigger's parameter.
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    public abstract class TriggerAction<T> : Animatable where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        /// <summary>Attaches to the element, of type T.</summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("A ação já está ligada a um elemento.");
            }
            AssociatedObject = (T)dependencyObject;
        }

        public void Detach()
        {
            AssociatedObject = null;
        }

        protected abstract void Invoke(object parameter);

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }
}
