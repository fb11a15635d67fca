/*
 * Code-behind for the pre-sale update record; the constructor only loads the layout declared in
 * XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.PreVenda
{
    /// <summary>
    /// Interação lógica para PreVendaFichaAtualizarView.xam
    /// </summary>
    public partial class PreVendaFichaAtualizarView : UserControl
    {
        public PreVendaFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
