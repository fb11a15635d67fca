/*
 * Maps button clicks to simulated Windows key presses via keybd_event. Press remembers one pending
 * key in a static field, so the next key is sent while that one is held down.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;


namespace Otus.Infraestrutura.Views.Teclados {

   public partial class TecladoEspeciesCompacto {

      private const uint KEYEVENTF_EXTENDEDKEY = 0x1;
      private const uint KEYEVENTF_KEYUP = 0x2;

      [DllImport("user32.dll")]
      public static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

      /// <summary>
      /// One value for every instance of this class; zero marks no pending key.
      /// </summary>
      private static byte _keyAnterior;

      public TecladoEspeciesCompacto() {
         InitializeComponent();
      }

      public void Button_OnClick(object sender, RoutedEventArgs e) {
         // Parses the button's Tag as base-16, so "30" becomes 48; text that is not hex throws.
         Press(Convert.ToByte(((Button)sender).Tag.ToString(), 16));
      }

      public static void Press(byte key) {
         // Chord path: e.g. pending 18 then 9 sends 18 down, 9 down, 9 up, 18 up, then resets the
         // state.
         if (_keyAnterior != 0) {
            keybd_event(_keyAnterior, 0, KEYEVENTF_EXTENDEDKEY, 0);
            keybd_event(key, 0, KEYEVENTF_EXTENDEDKEY, 0);
            Release(key);
            Release(_keyAnterior);
            _keyAnterior = 0;
            return;
         }
         if (key == 160) {
            _keyAnterior = 160;
         }

         if (key == 18) {
            _keyAnterior = 18;
         }

         // 17 is remembered without a key-down; 160 and 18 are remembered and also tapped.
         if (key == 17) {
            _keyAnterior = 17;
         } else {
            keybd_event(key, 0, KEYEVENTF_EXTENDEDKEY, 0);
         }

         Release(key);
      }

      private static void Release(byte key) {
         keybd_event(key, 0, KEYEVENTF_EXTENDEDKEY | KEYEVENTF_KEYUP, 0);
      }
   }
}
