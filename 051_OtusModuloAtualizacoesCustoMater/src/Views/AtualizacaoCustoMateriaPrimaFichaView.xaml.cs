/*
 * Code-behind for the view that the ficha view model drives; InitializeComponent loads its
 * XAML-defined layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.AtualizacoesCustoMateriaPrima.Views
{
    /// <summary>
    /// Interaction logic for AtualizacaoCustoMateriaPrimaFichaView.xaml
    /// </summary>
    public partial class AtualizacaoCustoMateriaPrimaFichaView : UserControl
    {
        public AtualizacaoCustoMateriaPrimaFichaView()
        {
            InitializeComponent();
        }
    }
}
