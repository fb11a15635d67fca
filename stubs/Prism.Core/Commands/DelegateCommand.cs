// Stand-in for Prism 6's Prism.Commands.DelegateCommandBase, DelegateCommand and
// DelegateCommand<T> (Prism.Core): commands that call the given methods.
using System;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>Tells the bound controls to ask CanExecute again.</summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        void ICommand.Execute(object parameter)
        {
            Executar(parameter);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return PodeExecutar(parameter);
        }

        protected abstract void Executar(object parameter);

        protected abstract bool PodeExecutar(object parameter);
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action _executeMethod;
        private readonly Func<bool> _canExecuteMethod;

        public DelegateCommand(Action executeMethod) : this(executeMethod, () => true)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute()
        {
            _executeMethod();
        }

        public bool CanExecute()
        {
            return _canExecuteMethod();
        }

        protected override void Executar(object parameter)
        {
            Execute();
        }

        protected override bool PodeExecutar(object parameter)
        {
            return CanExecute();
        }
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _executeMethod;
        private readonly Func<T, bool> _canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, o => true)
        {
        }

        /// <summary>
        /// Any T is accepted here, unlike Prism, whose constructor throws InvalidCastException when
        /// T is a value type that is not Nullable.
        /// </summary>
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute(T parameter)
        {
            _executeMethod(parameter);
        }

        public bool CanExecute(T parameter)
        {
            return _canExecuteMethod(parameter);
        }

        protected override void Executar(object parameter)
        {
            Execute((T)parameter);
        }

        protected override bool PodeExecutar(object parameter)
        {
            return CanExecute((T)parameter);
        }
    }
}
