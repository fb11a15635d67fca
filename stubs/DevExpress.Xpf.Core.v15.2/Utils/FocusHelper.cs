// Stand-in for DevExpress.Xpf.Utils.FocusHelper (DevExpress WPF 15.2): the element that has keyboard focus.
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Utils
{
    public static class FocusHelper
    {
        /// <summary>The focused element, or null when nothing, or no element that can take focus back, has it.</summary>
        public static UIElement GetFocusedElement() => Keyboard.FocusedElement as UIElement;
    }
}
