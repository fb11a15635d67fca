/*
 * Menu code-behind whose only logic inverts a menu item's check.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Modulo.Menus.Views
{
    /// <summary>
    /// Interaction logic for MenuLateralView.xaml
    /// </summary>
    public partial class MenuLateralView : UserControl
    {
        public MenuLateralView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised from Checked, this flips IsChecked back, clearing the check again.
        /// </summary>
        private void MenuItem_OnChecked(object sender, RoutedEventArgs e)
        {
            ((MenuItem)sender).IsChecked = !((MenuItem)sender).IsChecked;
        }
    }
}
