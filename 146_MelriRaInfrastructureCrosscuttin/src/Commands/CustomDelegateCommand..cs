/*
 * Generic DevExpress DelegateCommand that can also carry a KeyGestureCustom; only the
 * gesture-taking constructor or the public setter sets it, otherwise it stays null.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Commands
{
    public class CustomDelegateCommand<T> : DelegateCommand<T>
    {
        public KeyGestureCustom KeyGesture { get; set; }

        /// <summary>
        /// Runs the single-action constructor first, then stores the gesture; no overload here
        /// takes both a gesture and a can-execute function.
        /// </summary>
        public CustomDelegateCommand(KeyGestureCustom keyGestureCustom,
            System.Action<T> executedMethod) : this(executedMethod)
        {
            KeyGesture = keyGestureCustom;
        }

        public CustomDelegateCommand(System.Action<T> executeMethod) : base(executeMethod)
        {
        }

        public CustomDelegateCommand(System.Action<T> executeMethod, System.Func<T, bool> canExecuteMethod)
            : base(executeMethod, canExecuteMethod)
        {
        }
    }
}
