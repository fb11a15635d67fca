/*
 * Code-behind for a control derived from CustomCrudUserControl; the only thing it adds is loading
 * its XAML.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Animais.Views.AnimalFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for ImpressoListaView.xaml
    /// </summary>
    public partial class ImpressoListaView : CustomCrudUserControl
    {
        public ImpressoListaView()
        {
            // Named elements exist only after this call.
            InitializeComponent();
        }
    }
}
