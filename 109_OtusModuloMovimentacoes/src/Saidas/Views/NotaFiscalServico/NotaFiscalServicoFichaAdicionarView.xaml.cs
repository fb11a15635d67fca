/*
 * Code-behind for the service invoice add record; the constructor only loads the layout declared
 * in XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalServico
{
    /// <summary>
    /// Interação lógica para NotaFiscalServicoFichaAdicionarView.xam
    /// </summary>
    public partial class NotaFiscalServicoFichaAdicionarView : UserControl
    {
        public NotaFiscalServicoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
