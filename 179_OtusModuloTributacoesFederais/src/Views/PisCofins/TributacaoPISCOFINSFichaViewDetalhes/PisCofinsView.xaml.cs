/*
 * PIS/COFINS detail view built on CustomUserControl; it is not registered for navigation in the
 * module.
 */
namespace Otus.Modulo.TributacoesFederais.Views.PisCofins.TributacaoPISCOFINSFichaViewDetalhes
{
    using Otus.Infraestrutura.UserControls;

    public partial class PISCOFINSView : CustomUserControl
    {
        public PISCOFINSView()
        {
            InitializeComponent();
        }
    }
}
