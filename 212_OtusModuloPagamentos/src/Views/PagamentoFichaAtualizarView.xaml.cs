/*
 * Code-behind for the edit-payment view; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pagamentos.Views
{
    /// <summary>
    /// Interação lógica para PagamentoFichaAtualizarView.xam
    /// </summary>
    public partial class PagamentoFichaAtualizarView : UserControl
    {
        public PagamentoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
