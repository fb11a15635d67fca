/*
 * Code-behind for the service invoice general-data view; the constructor only loads its XAML
 * layout and adds no behaviour of its own.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Editors;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalServico.NotaFiscalServicoViewDetalhes
{
    /// <summary>
    /// Interação lógica para NotaFiscalServicoDadosGeraisView.xam
    /// </summary>
    public partial class NotaFiscalServicoDadosGeraisView : UserControl
    {
        public NotaFiscalServicoDadosGeraisView()
        {
            InitializeComponent();
        }
    }
}
