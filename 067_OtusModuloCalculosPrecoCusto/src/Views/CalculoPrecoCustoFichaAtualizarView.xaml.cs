/*
 * Code-behind for the update-form view that only loads its XAML; the module registers this view
 * for navigation.
 */
using System.Windows.Controls;

namespace Otus.Modulo.CalculosPrecoCusto.Views
{
    /// <summary>
    /// Interaction logic for CalculoPrecoCustoFichaAtualizarView.xaml
    /// </summary>
    public partial class CalculoPrecoCustoFichaAtualizarView : UserControl
    {
        public CalculoPrecoCustoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
