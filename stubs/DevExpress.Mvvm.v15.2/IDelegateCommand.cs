// Stand-in for DevExpress.Mvvm.IDelegateCommand (DevExpress MVVM 15.2): a command whose CanExecute can be
// re-queried on demand.
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    public interface IDelegateCommand : ICommand
    {
        void RaiseCanExecuteChanged();
    }
}
