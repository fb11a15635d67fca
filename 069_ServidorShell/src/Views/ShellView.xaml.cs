/*
 * Registers and applies a DevExpress theme before the XAML loads, closes the window when its
 * fade-out completes, and lets the user drag the window.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Core;

namespace Servidor.Shell.Views
{
	public partial class ShellView
    {
		public ShellView()
		{
			var theme = new Theme("ZenriZo", "DevExpress.Xpf.Themes.ZenriZo.v15.2", "Standard Themes", null, null)
			{
				AssemblyName = "DevExpress.Xpf.Themes.ZenriZo.v15.2"
			};
			Theme.RegisterTheme(theme);

			ThemeManager.SetTheme(this, theme);
			InitializeComponent();
		}

		private void FadeOutCompleto(object sender, System.EventArgs e)
		{
			Close();
		}

		private void Window_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// WPF allows DragMove only while the left mouse button is pressed, so other buttons
			// are skipped.
			if (e.ChangedButton == MouseButton.Left)
				DragMove();
		}
	}
}
