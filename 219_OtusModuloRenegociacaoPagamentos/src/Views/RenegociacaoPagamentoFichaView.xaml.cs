/*
 * Code-behind for the ficha view registered for navigation; its constructor only loads the XAML
 * markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.RenegociacaoPagamentos.Views
{
    /// <summary>
    /// Interaction logic for RenegociacaoPagamentoFichaView.xaml
    /// </summary>
    public partial class RenegociacaoPagamentoFichaView : UserControl
    {
        public RenegociacaoPagamentoFichaView()
        {
            InitializeComponent();
        }
    }
}
