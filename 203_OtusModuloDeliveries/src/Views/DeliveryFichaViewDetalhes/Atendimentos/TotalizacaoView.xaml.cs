/*
 * Code-behind for another CustomUserControl view; the constructor just loads the XAML-defined
 * layout, and the class holds no other code.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Deliveries.Views.DeliveryFichaViewDetalhes.Atendimentos
{
    /// <summary>
    /// Interaction logic for TotalizacaoView.xaml
    /// </summary>
    public partial class TotalizacaoView : CustomUserControl
    {

        public TotalizacaoView()
        {
            InitializeComponent();
        }

    }
}
