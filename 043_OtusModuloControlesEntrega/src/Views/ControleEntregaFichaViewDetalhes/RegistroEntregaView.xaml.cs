/*
 * Code-behind for a delivery-record detail user control; it only loads its XAML layout without any
 * added logic.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ControlesEntrega.Views.ControleEntregaFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for RegistroEntregaView.xaml
    /// </summary>
    public partial class RegistroEntregaView : UserControl
    {
        public RegistroEntregaView()
        {
            InitializeComponent();
        }
    }
}
