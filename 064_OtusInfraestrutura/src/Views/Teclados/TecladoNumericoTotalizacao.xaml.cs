/*
 * Variant of the numeric on-screen keypad: buttons become synthetic keystrokes sent through the
 * Win32 keybd_event call to the focused control. Fixed handlers send Enter and Backspace, other
 * buttons send the hexadecimal virtual-key code stored in their Tag, and a tapped modifier is held
 * in _keyAnterior until the next key forms a chord with it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Keys = System.Windows.Forms.Keys;

namespace Otus.Infraestrutura.Views.Teclados
{
    /// <summary>
    /// Interaction logic for TecladoNumericoTotalizacao.xaml
    /// </summary>
    public partial class TecladoNumericoTotalizacao : UserControl
    {
        /// <summary>
        /// keybd_event flags; every event here carries EXTENDEDKEY, and KEYUP is added only for
        /// releases.
        /// </summary>
        private const uint KEYEVENTF_EXTENDEDKEY = 0x0001;
        private const uint KEYEVENTF_KEYUP = 0x0002;
	    private static byte _keyAnterior = 0;

        [DllImport("user32.dll")]        
        public static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

	    public TecladoNumericoTotalizacao()
	    {
		    InitializeComponent();		    
	    }

        private void ButtonEnter_OnClick(object sender, RoutedEventArgs e)
        {
            Press(Convert.ToByte((byte)(Keys.Enter)));
        }

        private void ButtonBackspace_OnClick(object sender, RoutedEventArgs e)
        {
            Press(Convert.ToByte((byte)(Keys.Back)));
        }	

	    public void Button_OnClick(object sender, RoutedEventArgs e)
	    {
		    // Convert.ToByte with base 16: a Tag of "1B" yields 27; values above FF or non-hex
		    // text throw.
		    Press(Convert.ToByte((sender as Button).Tag.ToString(), 16));
	    }

	    public static void Press(byte key)
	    {            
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
	                // Storing the modifier defers it; the following Press sends it together with
	                // that key.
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
	        // Same flags as the key-down plus KEYUP, so each release matches its press.
	        keybd_event(key, 0, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, 0);
	    }		
    }
}
