/*
 * Hosts the main window, and its constructor only loads the content defined in XAML.
 */
using System.Windows;
using Uninstall.Views;
using UninstallView = Uninstall.Views.UninstallView;

namespace Uninstall
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
