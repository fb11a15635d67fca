/*
 * Code-behind for a plain WPF user control; its constructor only loads the XAML-defined layout
 * through InitializeComponent, adding no behaviour.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Deliveries.Views.DeliveryFichaViewDetalhes.Atendimentos
{
    /// <summary>
    /// Interaction logic for IdentificacaoChamadaView.xaml
    /// </summary>
    public partial class IdentificacaoChamadaView : UserControl
    {

        public IdentificacaoChamadaView()
        {
            InitializeComponent();
        }

    }
}
