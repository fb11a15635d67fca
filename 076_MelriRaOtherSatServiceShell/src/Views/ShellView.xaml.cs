/*
 * Code-behind for the shell window. It registers and applies a DevExpress theme, receives its view
 * model from Unity as the DataContext, and lets the left mouse button drag the window.
 */
using System.Windows;
using System.Windows.Input;
using MelriRa.Other.SatService.Shell.ViewModels;
using DevExpress.Xpf.Core;
using Microsoft.Practices.Unity;

namespace MelriRa.Other.SatService.Shell.Views
{
    public partial class ShellView
    {
        /// <summary>
        /// Unity sets this after construction; the getter returns null when DataContext holds
        /// anything else.
        /// </summary>
        [Dependency]
        public ShellViewModel ShellViewModel
        {
            get { return DataContext as ShellViewModel; }
            set { DataContext = value; }
        }

        public ShellView()
        {
            var lTheme = new Theme("ZenriZo", "DevExpress.Xpf.Themes.ZenriZo.v15.2", "Standard Themes", null, null);
            lTheme.AssemblyName = "DevExpress.Xpf.Themes.ZenriZo.v15.2";
            Theme.RegisterTheme(lTheme);
            ThemeManager.SetTheme(this, lTheme);
            InitializeComponent();
        }

        private void UIElement_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }
    }
}
