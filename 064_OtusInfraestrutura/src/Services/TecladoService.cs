using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Otus.Infraestrutura.Services
{
    /// <summary>
    /// Comando do teclado (online e virtual)
    /// </summary>
    public class TecladoService : UserControl
    {
        [DllImport("user32.dll")]
        public static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo);
        private const uint KEYEVENTF_EXTENDEDKEY = 0x1;

        private const uint KEYEVENTF_KEYUP = 0x2;

        private const byte TeclaShift = 160;

        private const byte TeclaAlt = 18;

        private const byte TeclaControle = 17;

        /// <summary>
        /// Acionamentos as teclas do teclado do windows atraves do teclado virtual wpf
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Button_OnClick(object sender, RoutedEventArgs e)
        {
            // The button Tag holds the virtual-key code as hexadecimal text; a missing Tag or a
            // non-hex value throws here.
            Press(Convert.ToByte((sender as Button).Tag.ToString(), 16));
        }
        /// <summary>
        /// Shared by every instance, so a pending modifier carries across keyboards until the next
        /// key press consumes it.
        /// </summary>
        private static byte _keyAnterior;
        /// <summary>
        /// Aciona teclas comuns como, se for caractere e etc...
        ///  Tambem aciona o combos com Shift + tecla, Alt + Tecla e Ctrl + tecla
        /// </summary>
        /// <param name="key"></param>
        public static void Press(byte key)
        {
            
            // A previously pressed Shift, Alt or Ctrl is held down while this key goes down, then
            // both are released in reverse order, producing the combination; the modifier is then
            // cleared so the next key is sent alone.
            if (_keyAnterior != 0)
            {
                keybd_event(_keyAnterior, 0, KEYEVENTF_EXTENDEDKEY, 0);
                keybd_event(key, 0, KEYEVENTF_EXTENDEDKEY, 0);
                Release(key);
                Release(_keyAnterior);
                _keyAnterior = 0;
                return;
            }
            
            // Shift and Alt are remembered as pending modifiers but still fall through to the else
            // branch below, so they are also sent as a single press and release now.
            if (key == TeclaShift)
            {
              _keyAnterior =  TeclaShift;
            }

            if (key == TeclaAlt)
            {
                _keyAnterior = TeclaAlt;
            }

            // Ctrl is only remembered here and never sent on its own; its key-up below is still
            // sent.
            if (key == TeclaControle)
            {
                _keyAnterior = TeclaControle;
            }
            else
            {
                keybd_event(key, 0, KEYEVENTF_EXTENDEDKEY, 0);
            }
            Release(key);
            
        }

        private static void Release(byte key)
        {
            keybd_event(key, 0, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, 0);
        }
    }
}
