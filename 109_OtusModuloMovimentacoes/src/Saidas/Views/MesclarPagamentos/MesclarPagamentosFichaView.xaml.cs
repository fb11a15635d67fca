/*
 * Code-behind for a plain WPF UserControl with no logic beyond its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.MesclarPagamentos
{
    /// <summary>
    /// Interaction logic for MesclarPagamentosFichaView.xaml
    /// </summary>
    public partial class MesclarPagamentosFichaView : UserControl
    {
        public MesclarPagamentosFichaView()
        {
            // Named elements of the markup become usable only after this call.
            InitializeComponent();
        }
    }
}
