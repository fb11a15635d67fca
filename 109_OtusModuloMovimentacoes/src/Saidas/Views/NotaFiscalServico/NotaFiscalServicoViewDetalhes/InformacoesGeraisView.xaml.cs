/*
 * Code-behind for the general-information view, built on the shared custom user control and
 * loading its XAML.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.NotaFiscalServico.NotaFiscalServicoViewDetalhes
{
    public partial class InformacoesGeraisView : CustomUserControl
    {
        public InformacoesGeraisView()
        {
            InitializeComponent();
        }
    }
}
