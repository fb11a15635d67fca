/*
 * Code-behind for the pre-sale add record; the constructor only loads the layout declared in XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.PreVenda
{
    /// <summary>
    /// Interação lógica para PreVendaFichaAdicionarView.xam
    /// </summary>
    public partial class PreVendaFichaAdicionarView : UserControl
    {
        public PreVendaFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
