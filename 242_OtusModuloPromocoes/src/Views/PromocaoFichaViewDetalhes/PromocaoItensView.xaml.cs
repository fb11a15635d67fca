/*
 * Code-behind for the promotion items detail view, built on the shared CustomUserControl; it only
 * loads its XAML layout.
 */
using Otus.Infraestrutura.UserControls;
using Otus.Modulo.Promocoes.Validations;

namespace Otus.Modulo.Promocoes.Views.PromocaoFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for PromocaoItensView.xaml
    /// </summary>
    public partial class PromocaoItensView : CustomUserControl
    {
        public PromocaoItensView()
        {
            InitializeComponent();
        }
    }
}
