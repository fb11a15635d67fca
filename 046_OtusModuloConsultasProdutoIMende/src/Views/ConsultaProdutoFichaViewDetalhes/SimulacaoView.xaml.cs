/*
 * Code-behind for the simulation details view; it only loads the XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ConsultasProdutoIMendes.Views.ConsultaProdutoFichaViewDetalhes
{
    public partial class SimulacaoView : UserControl
    {
        public SimulacaoView()
        {
            InitializeComponent();
        }
    }
}
