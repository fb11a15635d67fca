/*
 * Main shell window: it applies a registered theme, receives its view model through Unity property
 * injection, and can be dragged with the left mouse button.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using Microsoft.Practices.Unity;

namespace MelriRa.Other.PostoService.Shell.Views
{
    public partial class ShellView : Window
    {
        /// <summary>
        /// The view model is stored only as the DataContext, so the getter returns null until Unity
        /// sets it.
        /// </summary>
        [Dependency]
        public ViewModels.ShellViewModel ShellViewModel
        {
            get { return DataContext as ViewModels.ShellViewModel; }
            set { DataContext = value; }
        }

        public ShellView()
        {                        
            // The theme is registered and applied before InitializeComponent, so the XAML content
            // is built with it.
            var zenriZoTheme = new Theme("ZenriZo", "DevExpress.Xpf.Themes.ZenriZo.v15.2") { AssemblyName = "DevExpress.Xpf.Themes.ZenriZo.v15.2" };
            Theme.RegisterTheme(zenriZoTheme);
            ThemeManager.SetTheme(this, zenriZoTheme);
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
