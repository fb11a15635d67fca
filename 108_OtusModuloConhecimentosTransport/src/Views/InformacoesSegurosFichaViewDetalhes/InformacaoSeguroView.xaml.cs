/*
 * Code-behind that only calls InitializeComponent. Any other behaviour comes from the
 * CustomUserControl base or the XAML.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.Views.InformacoesSegurosFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for InformacaoSeguroView.xaml
    /// </summary>
    public partial class InformacaoSeguroView : CustomUserControl
    {
        public InformacaoSeguroView()
        {
            InitializeComponent();
        }
    }
}
