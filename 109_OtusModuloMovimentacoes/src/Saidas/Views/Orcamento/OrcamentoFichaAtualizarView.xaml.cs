/*
 * Code-behind for the quotation update record; the constructor only loads the layout declared in
 * XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.Orcamento
{
    /// <summary>
    /// Interação lógica para OrcamentoFichaAtualizarView.xam
    /// </summary>
    public partial class OrcamentoFichaAtualizarView : UserControl
    {
        public OrcamentoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
