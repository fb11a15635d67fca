// Stand-in for DevExpress.Mvvm.ICommand<T> (DevExpress MVVM 15.2): a command typed by its parameter. The
// suite only holds commands through it and calls the members of System.Windows.Input.ICommand.
namespace DevExpress.Mvvm
{
    public interface ICommand<T> : System.Windows.Input.ICommand
    {
    }
}
