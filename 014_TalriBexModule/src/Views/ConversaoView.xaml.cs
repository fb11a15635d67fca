/*
 * Builds the XAML-defined ConversaoView and subscribes OnKeyUp to its KeyUp event, where the
 * currently focused element is read.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

namespace TalriBex.Module.Views {
    public partial class ConversaoView{
        public ConversaoView() {
            this.InitializeComponent();
            KeyUp += OnKeyUp;
        }

        private void OnKeyUp(object sender, KeyEventArgs e) {
            IInputElement elementoFoco = Keyboard.FocusedElement;
        }
    }
}
