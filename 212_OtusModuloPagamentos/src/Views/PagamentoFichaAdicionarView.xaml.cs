/*
 * Code-behind for the add-payment view; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pagamentos.Views
{
    /// <summary>
    /// Interação lógica para PagamentoFichaAdicionarView.xam
    /// </summary>
    public partial class PagamentoFichaAdicionarView : UserControl
    {
        public PagamentoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
