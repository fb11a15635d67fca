using System.Globalization;
using System.Windows.Input;

namespace MelriRa.Infrastructure.Crosscutting.KeyGesture
{
    /// <summary>
    /// Keyboard shortcut that a command carries; Descricao is the text shown beside it, such as
    /// "F9" or "Ctrl+J".
    /// </summary>
    public class KeyGestureCustom : System.Windows.Input.KeyGesture
    {
        public KeyGestureCustom(Key key)
            : base(key)
        {
        }

        public KeyGestureCustom(Key key, ModifierKeys modifiers)
            : base(key, modifiers)
        {
        }

        public string Descricao => GetDisplayStringForCulture(CultureInfo.CurrentCulture);
    }
}
