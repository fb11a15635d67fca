/*
 * Attached boolean property for WPF popups that, when true, drops the popup's native window out of
 * the topmost z-order on each later opening through the Win32 SetWindowPos call. Setting it
 * subscribes RemoverTopMost to the popup's Opened event and clearing it unsubscribes, so the work
 * reruns on every open rather than once; targets that are not a Popup are ignored.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;

namespace Otus.Modulo.PontoDeVendas.Helper
{
	public static class PopupHelper
	{
		public static readonly DependencyProperty NaoFicarSobreTudoProperty =
			DependencyProperty.RegisterAttached("NaoFicarSobreTudo", typeof(bool), typeof(PopupHelper), new PropertyMetadata(false, OnNaoFicarSobreTudoChanged));

		public static bool GetNaoFicarSobreTudo(DependencyObject obj) => (bool)obj.GetValue(NaoFicarSobreTudoProperty);

		public static void SetNaoFicarSobreTudo(DependencyObject obj, bool value) => obj.SetValue(NaoFicarSobreTudoProperty, value);

		private static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
		private const uint SWP_NOSIZE = 0x0001;
		private const uint SWP_NOMOVE = 0x0002;
		private const uint SWP_NOACTIVATE = 0x0010;

		[DllImport("user32.dll", SetLastError = true)]
		private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

		private static void OnNaoFicarSobreTudoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var popup = d as Popup;
			if (popup == null)
				return;

			if ((bool)e.NewValue)
				popup.Opened += RemoverTopMost;
			else
				popup.Opened -= RemoverTopMost;
		}

		private static void RemoverTopMost(object sender, EventArgs e)
		{
			var popup = sender as Popup;
			if (popup == null || popup.Child == null)
				return;
			var source = PresentationSource.FromVisual(popup.Child) as HwndSource;
			if (source == null)
				return;

			// The zero position and size are ignored because of SWP_NOSIZE and SWP_NOMOVE, and
			// SWP_NOACTIVATE leaves focus where it was, so only the z-order changes.
			SetWindowPos(source.Handle, HWND_NOTOPMOST, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE);
		}
	}
}
