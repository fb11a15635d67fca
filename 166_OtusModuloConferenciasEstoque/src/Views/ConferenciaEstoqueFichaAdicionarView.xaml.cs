/*
 * Code-behind for the add-form user control, built on CustomUserControl; its constructor only
 * loads the XAML markup through InitializeComponent.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.ConferenciasEstoque.Views
{
    /// <summary>
    /// Interaction logic for ConferenciaEstoqueFichaAdicionarView.xaml
    /// </summary>
    public partial class ConferenciaEstoqueFichaAdicionarView : CustomUserControl
    {
        public ConferenciaEstoqueFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
