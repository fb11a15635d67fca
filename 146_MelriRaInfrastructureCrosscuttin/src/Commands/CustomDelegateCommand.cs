/*
 * Non-generic DevExpress DelegateCommand that can also carry a KeyGestureCustom. Two constructors
 * take a gesture, with or without a can-execute function; the others leave KeyGesture null until
 * it is assigned through the setter.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Commands
{
    public class CustomDelegateCommand : DelegateCommand
    {
        public KeyGestureCustom KeyGesture { get; set; }

        /// <summary>
        /// Chains to the single-action constructor, so only the execute action reaches the base
        /// class before the gesture is stored.
        /// </summary>
        public CustomDelegateCommand(KeyGestureCustom keyGestureCustom, Action executedMethod) : this(executedMethod)
        {
            KeyGesture = keyGestureCustom;
        }

        public CustomDelegateCommand(Action executeMethod) : base(executeMethod)
        {
        }

        public CustomDelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
            : base(executeMethod, canExecuteMethod)
        {
        }

        public CustomDelegateCommand(KeyGestureCustom keyGestureCustom, Action executeMethod, Func<bool> canExecuteMethod)
            : base(executeMethod, canExecuteMethod)
        {
            KeyGesture = keyGestureCustom;
        }
    }
}
