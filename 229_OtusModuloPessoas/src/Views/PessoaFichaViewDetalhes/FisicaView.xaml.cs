/*
 * Code-behind for a CustomUserControl, not the CRUD base, whose constructor only loads its XAML
 * layout.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Pessoas.Views.PessoaFichaViewDetalhes
{
    public partial class FisicaView : CustomUserControl
    {
        public FisicaView()
        {
            InitializeComponent();
        }
    }
}
