/*
 * Code-behind for a delivery-control detail control built on CustomUserControl; it only loads its
 * XAML layout.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.ControlesEntrega.Views.ControleEntregaFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for ControleEntregaView.xaml
    /// </summary>
    public partial class ControleEntregaView : CustomUserControl
    {
        public ControleEntregaView()
        {
            InitializeComponent();
        }
    }
}
