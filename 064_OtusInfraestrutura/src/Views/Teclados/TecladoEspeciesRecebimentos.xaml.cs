/*
 * Converts on-screen button clicks into synthesized Windows keystrokes with keybd_event. A static
 * field holds one pending key, so the following press is sent together with it as a chord.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;


namespace Otus.Infraestrutura.Views.Teclados {

   public partial class TecladoEspeciesRecebimentos {

      private const uint KEYEVENTF_EXTENDEDKEY = 0x1;
      private const uint KEYEVENTF_KEYUP = 0x2;

      [DllImport("user32.dll")]
      public static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

      /// <summary>
      /// Static, so shared by all instances; zero means no key is waiting.
      /// </summary>
      private static byte _keyAnterior;

      public TecladoEspeciesRecebimentos() {
         InitializeComponent();
      }

      public void Button_OnClick(object sender, RoutedEventArgs e) {
         // The Tag must hold hex text, e.g. "0D" gives 13; anything else makes Convert.ToByte
         // throw.
         Press(Convert.ToByte(((Button)sender).Tag.ToString(), 16));
      }

      public static void Press(byte key) {
         // A waiting key wraps the new one, going down first and up last, and then the state is
         // cleared.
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

         // Only 17 skips its key-down; 160 and 18 are stored and also tapped at once.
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
