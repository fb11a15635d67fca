/*
 * Code-behind for the quotation view, built on the shared custom user control and loading its
 * XAML.
 */
using DevExpress.Xpf.Editors;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.Orcamento
{
    public partial class OrcamentoView : CustomUserControl
    {
        public OrcamentoView()
        {
            InitializeComponent();
        }
    }
}
