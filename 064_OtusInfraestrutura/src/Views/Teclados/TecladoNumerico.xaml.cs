/*
 * Numeric on-screen keypad that synthesizes keystrokes with the Win32 keybd_event call so they
 * land in the focused control. Digit buttons pass a hexadecimal virtual-key code from their Tag to
 * Press, while dedicated Enter and Backspace handlers pass fixed codes; Press emits key-down and
 * Release key-up.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Keys = System.Windows.Forms.Keys;

namespace Otus.Infraestrutura.Views.Teclados
{
    /// <summary>
    /// Interaction logic for TecladoNumerico.xaml
    /// </summary>
    public partial class TecladoNumerico : UserControl
    {
        /// <summary>
        /// Flags for keybd_event: EXTENDEDKEY is set on both down and up events, KEYUP marks the
        /// release.
        /// </summary>
        private const uint KEYEVENTF_EXTENDEDKEY = 0x0001;
        private const uint KEYEVENTF_KEYUP = 0x0002;
	    /// <summary>
	    /// Modifier waiting to be combined with the next key; static across all instances, zero
	    /// meaning no modifier is pending.
	    /// </summary>
	    private static byte _keyAnterior = 0;

        [DllImport("user32.dll")]        
        public static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

	    public TecladoNumerico()
	    {
		    InitializeComponent();		    
	    }

	    public void Button_OnClick(object sender, RoutedEventArgs e)
	    {
		    Press(Convert.ToByte((sender as Button).Tag.ToString(), 16));
	    }

	    public static void Press(byte key)
	    {            
	        // A pending modifier turns this press into a chord, after which the pending state is
	        // cleared.
	        if (_keyAnterior != 0)
	        {
	            keybd_event(_keyAnterior, 0, KEYEVENTF_EXTENDEDKEY, 0);
	            keybd_event(key, 0, KEYEVENTF_EXTENDEDKEY, 0);

	            Release(key);
                Release(_keyAnterior);

	            _keyAnterior = 0;
	        }
	        else
	        {
	            if (key == (byte) (Keys.LShiftKey))
	            {
	                _keyAnterior = Convert.ToByte((byte) (Keys.LShiftKey));
	            }

	            if (key == (byte) (Keys.Menu))
	            {
	                _keyAnterior = Convert.ToByte((byte) (Keys.Menu));
	            }

	            if (key == (byte) (Keys.ControlKey))
	            {
	                _keyAnterior = Convert.ToByte((byte) (Keys.ControlKey));
	            }
	            else
	            {
	                keybd_event(key, 0, KEYEVENTF_EXTENDEDKEY, 0);
	            }

	            Release(key);
	        }
	    }

	    private static void Release(byte key)
	    {
	        keybd_event(key, 0, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, 0);
	    }

        private void ButtonEnter_OnClick(object sender, RoutedEventArgs e)
        {
            // Not a modifier, so it is never stored as pending.
            Press(Convert.ToByte((byte)(Keys.Enter)));
        }

        private void ButtonBackspace_OnClick(object sender, RoutedEventArgs e)
        {
            Press(Convert.ToByte((byte)(Keys.Back)));
        }		        
    }
}
