/*
 * Trigger action that, when fired from XAML, runs an ICommand that is either bound to its Command
 * property or found by name among the attached element's public properties. Invoke resolves the
 * command again on every firing, so a command property set after attachment is still picked up. It
 * executes the command only if CanExecute accepts the trigger's parameter.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Commands
{
    public class InteractiveCommand : TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command",
            typeof(ICommand), typeof(InteractiveCommand), new UIPropertyMetadata(null));

        private string _commandName;

        /// <summary>
        /// Does nothing while detached, because the reflection lookup needs the attached element.
        /// </summary>
        protected override void Invoke(object parameter)
        {
            if (AssociatedObject == null)
            {
                return;
            }

            var command = ResolveCommand();

            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        /// <summary>
        /// A bound Command wins over CommandName. Otherwise only public instance properties typed
        /// as ICommand whose name matches exactly, case-sensitive, are read, and null comes back
        /// when none match.
        /// </summary>
        private ICommand ResolveCommand()
        {
            ICommand command = null;

            if (Command != null) return Command;

            if (AssociatedObject != null)
            {
                foreach (PropertyInfo info in from info in AssociatedObject.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                              where typeof(ICommand).IsAssignableFrom(info.PropertyType) && string.Equals(info.Name, CommandName, StringComparison.Ordinal)
                                              select info)
                {
                    command = (ICommand)info.GetValue(AssociatedObject, null);
                }
            }
            return command;
        }

        /// <summary>
        /// A plain field wrapped in Freezable read and write checks; it is not a dependency
        /// property, so it cannot be a binding target.
        /// </summary>
        public string CommandName
        {
            get
            {
                ReadPreamble();
                return _commandName;
            }
            set
            {
                if (CommandName != value)
                {
                    WritePreamble();
                    _commandName = value;
                    WritePostscript();
                }
            }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
    }
}
