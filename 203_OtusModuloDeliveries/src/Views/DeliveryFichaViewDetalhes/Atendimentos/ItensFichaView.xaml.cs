/*
 * Code-behind for a view built on CustomUserControl instead of UserControl; its constructor only
 * loads the XAML layout, adding no logic.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Deliveries.Views.DeliveryFichaViewDetalhes.Atendimentos
{
    /// <summary>
    /// Interaction logic for ItensFichaView.xaml
    /// </summary>
    public partial class ItensFichaView : CustomUserControl
    {

        public ItensFichaView()
        {
            InitializeComponent();
        }

    }
}
