/*
 * Code-behind for the add-form view that only loads its XAML; the module registers this view for
 * navigation.
 */
using System.Windows.Controls;

namespace Otus.Modulo.CalculosPrecoCusto.Views
{
    /// <summary>
    /// Interaction logic for CalculoPrecoCustoFichaAdicionarView.xaml
    /// </summary>
    public partial class CalculoPrecoCustoFichaAdicionarView : UserControl
    {
        public CalculoPrecoCustoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
