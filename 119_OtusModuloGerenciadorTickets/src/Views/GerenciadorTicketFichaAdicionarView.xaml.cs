/*
 * Code-behind for GerenciadorTicketFichaAdicionarView; its constructor only loads the XAML-defined
 * layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GerenciadorTickets.Views
{
    public partial class GerenciadorTicketFichaAdicionarView : UserControl
    {
        public GerenciadorTicketFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
