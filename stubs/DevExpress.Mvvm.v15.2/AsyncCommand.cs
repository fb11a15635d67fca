// Stand-in for DevExpress.Mvvm.AsyncCommand and AsyncCommand<T> (DevExpress MVVM 15.2), written from the
// suite's callers: runs the given Task-returning method; unless multiple execution is allowed, CanExecute is
// false (and Execute does nothing) while a run is in progress.
using System;
using System.Threading.Tasks;

namespace DevExpress.Mvvm
{
    public class AsyncCommand<T> : CommandBase<T>
    {
        readonly Func<T, Task> executeMethod;
        readonly bool allowMultipleExecution;
        int runningCount;

        public AsyncCommand(Func<T, Task> executeMethod)
            : this(executeMethod, null, false, null)
        {
        }

        public AsyncCommand(Func<T, Task> executeMethod, Func<T, bool> canExecuteMethod)
            : this(executeMethod, canExecuteMethod, false, null)
        {
        }

        public AsyncCommand(Func<T, Task> executeMethod, Func<T, bool> canExecuteMethod, bool allowMultipleExecution, bool? useCommandManager = null)
            : base(canExecuteMethod, useCommandManager)
        {
            this.executeMethod = executeMethod;
            this.allowMultipleExecution = allowMultipleExecution;
        }

        public override bool CanExecute(object parameter)
        {
            return (allowMultipleExecution || runningCount == 0) && base.CanExecute(parameter);
        }

        /// <summary>
        /// Starts the method and returns at its first await; CanExecute is re-queried when it starts and when it
        /// ends. A fault in the method is rethrown on the caller's synchronization context.
        /// </summary>
        public override async void Execute(object parameter)
        {
            if (!allowMultipleExecution && runningCount > 0)
                return;
            runningCount++;
            RaiseCanExecuteChanged();
            try
            {
                await executeMethod(ConvertParameter(parameter));
            }
            finally
            {
                runningCount--;
                RaiseCanExecuteChanged();
            }
        }
    }

    public class AsyncCommand : AsyncCommand<object>
    {
        public AsyncCommand(Func<Task> executeMethod)
            : this(executeMethod, null, false, null)
        {
        }

        public AsyncCommand(Func<Task> executeMethod, bool useCommandManager)
            : this(executeMethod, null, false, useCommandManager)
        {
        }

        public AsyncCommand(Func<Task> executeMethod, Func<bool> canExecuteMethod)
            : this(executeMethod, canExecuteMethod, false, null)
        {
        }

        public AsyncCommand(Func<Task> executeMethod, Func<bool> canExecuteMethod, bool? useCommandManager)
            : this(executeMethod, canExecuteMethod, false, useCommandManager)
        {
        }

        public AsyncCommand(Func<Task> executeMethod, Func<bool> canExecuteMethod, bool allowMultipleExecution, bool? useCommandManager = null)
            : base(parameter => executeMethod(), canExecuteMethod == null ? (Func<object, bool>)null : parameter => canExecuteMethod(), allowMultipleExecution, useCommandManager)
        {
        }
    }
}
