// Stand-in for the command base of DevExpress MVVM 15.2, written from the suite's callers: CanExecute
// through the given predicate and its refresh, both on RaiseCanExecuteChanged and, unless the caller turns
// it off, whenever WPF's CommandManager re-queries commands.
using System;
using System.Globalization;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    public abstract class CommandBase<T> : IDelegateCommand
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

        /// <summary>The command parameter as T: null gives default(T); another type (a XAML string) is converted.</summary>
        protected static T ConvertParameter(object parameter)
        {
            if (parameter == null)
                return default(T);
            if (parameter is T value)
                return value;
            return (T)Convert.ChangeType(parameter, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
