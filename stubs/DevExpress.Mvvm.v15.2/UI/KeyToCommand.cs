// Stand-in for DevExpress.Mvvm.UI.KeyToCommand (DevExpress MVVM 15.2): when the key gesture is pressed on the
// element it is attached to, runs the command if it can execute.
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Mvvm.UI
{
    public class KeyToCommand : Behavior
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(KeyToCommand), new PropertyMetadata(null));

        public static readonly DependencyProperty KeyGestureProperty =
            DependencyProperty.Register(nameof(KeyGesture), typeof(KeyGesture), typeof(KeyToCommand), new PropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public KeyGesture KeyGesture
        {
            get { return (KeyGesture)GetValue(KeyGestureProperty); }
            set { SetValue(KeyGestureProperty, value); }
        }

        protected override void OnAttached()
        {
            ((UIElement)AssociatedObject).KeyDown += OnKeyDown;
        }

        protected override void OnDetaching()
        {
            ((UIElement)AssociatedObject).KeyDown -= OnKeyDown;
        }

        void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (KeyGesture == null || Command == null || !KeyGesture.Matches(AssociatedObject, e) || !Command.CanExecute(null))
                return;
            Command.Execute(null);
            e.Handled = true;
        }
    }
}
