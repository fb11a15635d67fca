// Stand-in for the command base of DevExpress MVVM 15.2, written from the suite's callers: CanExecute
// through the given predicate and its refresh, both on RaiseCanExecuteChanged and, unless the caller turns
// it off, whenever WPF's CommandManager re-queries commands.
using System;
using System.Globalization;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    public abstract class CommandBase<T> : IDelegateCommand, ICommand<T>
    {
        readonly Func<T, bool> canExecuteMethod;
        readonly bool useCommandManager;
        EventHandler canExecuteChanged;

        /// <summary>useCommandManager null means true: CanExecute is re-queried with the CommandManager.</summary>
        protected CommandBase(Func<T, bool> canExecuteMethod, bool? useCommandManager)
        {
            this.canExecuteMethod = canExecuteMethod;
            this.useCommandManager = useCommandManager ?? true;
        }

        public event EventHandler CanExecuteChanged
        {
            add
            {
                canExecuteChanged += value;
                if (useCommandManager)
                    CommandManagerRequerySuggested(value, true);
            }
            remove
            {
                canExecuteChanged -= value;
                if (useCommandManager)
                    CommandManagerRequerySuggested(value, false);
            }
        }

        // Kept apart so that PresentationCore is loaded only when a handler is tied to the CommandManager.
        static void CommandManagerRequerySuggested(EventHandler handler, bool add)
        {
            if (add)
                CommandManager.RequerySuggested += handler;
            else
                CommandManager.RequerySuggested -= handler;
        }

        public void RaiseCanExecuteChanged()
        {
            canExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public virtual bool CanExecute(object parameter)
        {
            return canExecuteMethod == null || canExecuteMethod(ConvertParameter(parameter));
        }

        public abstract void Execute(object parameter);

        /// <summary>
        /// The command parameter as T. A number or a XAML string is converted to a T that is a number or a
        /// string (a page number given as 1 to a command of short); null or any other object gives default(T).
        /// </summary>
        protected static T ConvertParameter(object parameter)
        {
            if (parameter is T value)
                return value;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (parameter is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                return (T)Convert.ChangeType(parameter, type, CultureInfo.InvariantCulture);
            return default(T);
        }
    }
}
