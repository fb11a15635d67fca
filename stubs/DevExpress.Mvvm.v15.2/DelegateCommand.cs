// Stand-in for DevExpress.Mvvm.DelegateCommand and DelegateCommand<T> (DevExpress MVVM 15.2), written from
// the suite's callers: runs the given action; CanExecute and its refresh come from CommandBase.
using System;

namespace DevExpress.Mvvm
{
    public class DelegateCommand<T> : CommandBase<T>
    {
        readonly Action<T> executeMethod;

        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, null, null)
        {
        }

        public DelegateCommand(Action<T> executeMethod, bool useCommandManager)
            : this(executeMethod, null, useCommandManager)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod, bool? useCommandManager = null)
            : base(canExecuteMethod, useCommandManager)
        {
            this.executeMethod = executeMethod;
        }

        public override void Execute(object parameter)
        {
            executeMethod(ConvertParameter(parameter));
        }
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action executeMethod)
            : this(executeMethod, null, null)
        {
        }

        public DelegateCommand(Action executeMethod, bool useCommandManager)
            : this(executeMethod, null, useCommandManager)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod, bool? useCommandManager = null)
            : base(parameter => executeMethod(), canExecuteMethod == null ? (Func<object, bool>)null : parameter => canExecuteMethod(), useCommandManager)
        {
        }
    }
}
