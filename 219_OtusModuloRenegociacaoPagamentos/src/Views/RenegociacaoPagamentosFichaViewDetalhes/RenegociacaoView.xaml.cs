/*
 * Code-behind for the renegotiation detail view; the constructor loads its XAML, which also
 * supplies the base type.
 */
using System.Windows.Controls;

namespace Otus.Modulo.RenegociacaoPagamentos.Views.RenegociacaoPagamentosFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for RenegociacaoView.xaml
    /// </summary>
    public partial class RenegociacaoView
    {
        public RenegociacaoView()
        {
            InitializeComponent();
        }
    }
}
