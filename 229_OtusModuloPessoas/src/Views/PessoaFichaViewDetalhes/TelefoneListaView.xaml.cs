/*
 * Code-behind for a CustomCrudUserControl whose constructor only loads its XAML-defined layout.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Pessoas.Views.PessoaFichaViewDetalhes
{
    public partial class TelefoneListaView : CustomCrudUserControl
    {
        public TelefoneListaView()
        {
            InitializeComponent();
        }
    }
}
