/*
 * Code-behind for the update-form user control, built on CustomUserControl; its constructor only
 * loads the XAML markup through InitializeComponent.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.ConferenciasEstoque.Views
{
    /// <summary>
    /// Interaction logic for ConferenciaEstoqueFichaAtualizarView.xaml
    /// </summary>
    public partial class ConferenciaEstoqueFichaAtualizarView : CustomUserControl
    {
        public ConferenciaEstoqueFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
