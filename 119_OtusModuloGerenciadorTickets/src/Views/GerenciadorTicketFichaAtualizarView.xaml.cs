/*
 * Code-behind for GerenciadorTicketFichaAtualizarView; its constructor only loads the XAML-defined
 * layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GerenciadorTickets.Views
{
    public partial class GerenciadorTicketFichaAtualizarView : UserControl
    {
        public GerenciadorTicketFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
