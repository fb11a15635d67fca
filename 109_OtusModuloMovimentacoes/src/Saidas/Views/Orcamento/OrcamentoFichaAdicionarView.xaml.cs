/*
 * Code-behind for the quotation add record; the constructor only loads the layout declared in
 * XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.Orcamento
{
    /// <summary>
    /// Interação lógica para OrcamentoFichaAdicionarView.xam
    /// </summary>
    public partial class OrcamentoFichaAdicionarView : UserControl
    {
        public OrcamentoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
