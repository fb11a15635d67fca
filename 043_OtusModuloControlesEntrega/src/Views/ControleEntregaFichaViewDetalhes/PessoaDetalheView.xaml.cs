/*
 * Code-behind for a person detail control built on CustomUserControl; it only loads its XAML
 * layout.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.ControlesEntrega.Views.ControleEntregaFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for PessoaDetalheView.xaml
    /// </summary>
    public partial class PessoaDetalheView : CustomUserControl
    {
        public PessoaDetalheView()
        {
            InitializeComponent();
        }
    }
}
