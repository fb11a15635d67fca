/*
 * IPI entry/exit detail view built on CustomUserControl; it is not registered for navigation in
 * the module.
 */
namespace Otus.Modulo.TributacoesFederais.Views.Ipi.TributacaoIpiFichaViewDetalhes
{
    using Otus.Infraestrutura.UserControls;

    public partial class TributacaoIpiEntradaSaidaView : CustomUserControl
    {
        public TributacaoIpiEntradaSaidaView()
        {
            InitializeComponent();
        }
    }
}
