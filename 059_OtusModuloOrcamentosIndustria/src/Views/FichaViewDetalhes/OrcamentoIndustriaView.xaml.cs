/*
 * Code-behind for a custom user control; it only loads the layout declared in XAML.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.OrcamentosIndustria.Views.FichaViewDetalhes
{
    public partial class OrcamentoIndustriaView : CustomUserControl
    {
        public OrcamentoIndustriaView()
        {
            InitializeComponent();
        }
    }
}
