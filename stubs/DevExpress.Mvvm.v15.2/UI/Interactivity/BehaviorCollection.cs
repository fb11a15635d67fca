// Stand-in for DevExpress.Mvvm.UI.Interactivity.BehaviorCollection (DevExpress MVVM 15.2): attaches each
// behaviour added to it to the owning element and detaches each one removed. Being a Freezable collection held
// by the element, its behaviours take the element's DataContext for their bindings.
using System.Collections.Specialized;
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity
{
    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        readonly DependencyObject owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            this.owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (Behavior behavior in e.OldItems)
                    behavior.Detach();
            if (e.NewItems != null)
                foreach (Behavior behavior in e.NewItems)
                    behavior.Attach(owner);
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection(owner);
        }
    }
}
