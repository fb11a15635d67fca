/*
 * On-screen keyboard that turns button clicks into synthetic keystrokes via the Win32 keybd_event
 * call, which delivers them to the control that has keyboard focus. Buttons carry a hexadecimal
 * virtual-key code in their Tag; Press sends the key-down and Release the matching key-up.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using Keys = System.Windows.Forms.Keys;

namespace Otus.Infraestrutura.Views.Teclados
{
    /// <summary>
    /// Interaction logic for TecladoAlfanumerico.xaml
    /// </summary>
    public partial class TecladoAlfanumerico : UserControl
    {
        private const uint KEYEVENTF_EXTENDEDKEY = 0x0001;
        private const uint KEYEVENTF_KEYUP = 0x0002;
	    /// <summary>
	    /// Static, so a pending modifier is shared by every instance of this keyboard; zero means
	    /// none is pending.
	    /// </summary>
	    private static byte _keyAnterior = 0;

        [DllImport("user32.dll")]        
        public static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

	    public TecladoAlfanumerico()
	    {
		    InitializeComponent();		    
	    }

	    public void Button_OnClick(object sender, RoutedEventArgs e)
	    {
		    // A Tag of "41" parses as 0x41 (65); a null or non-hex Tag throws.
		    Press(Convert.ToByte((sender as Button).Tag.ToString(), 16));
	    }

	    public static void Press(byte key)
	    {            
	        if (_keyAnterior != 0)
	        {
	            // Chord: modifier down, key down, key up, modifier up, then the pending modifier
	            // is cleared.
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
    }
}
