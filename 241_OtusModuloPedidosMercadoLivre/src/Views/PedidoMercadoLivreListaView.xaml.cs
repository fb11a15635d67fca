/*
 * Code-behind for a user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Otus.Modulo.PedidosMercadoLivre.Views
{
    public partial class PedidoMercadoLivreListaView : UserControl
    {
        public PedidoMercadoLivreListaView()
        {
            InitializeComponent();
        }
    }
}
