/*
 * Abstract base that gives derived classes property-change notification, raised through
 * OnPropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public abstract class EcfBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // check and call can't cause a null call.
            var handler = this.PropertyChanged;
            if (handler == null) return;
            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
