/*
 * Code-behind for the module's main view, loading its XAML layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Modulo.Balancetes.Views
{
    public partial class BalancetesView : UserControl
    {
        public BalancetesView()
        {
            InitializeComponent();
        }
    }
}
