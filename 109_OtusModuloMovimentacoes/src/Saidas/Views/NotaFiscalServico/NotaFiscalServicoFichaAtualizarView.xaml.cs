/*
 * Code-behind for the service invoice update record; the constructor only loads the layout
 * declared in XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalServico
{
    /// <summary>
    /// Interação lógica para NotaFiscalServicoFichaAtualizarView.xam
    /// </summary>
    public partial class NotaFiscalServicoFichaAtualizarView : UserControl
    {
        public NotaFiscalServicoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
