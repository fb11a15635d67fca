/*
 * Code-behind for the weighing list, a CRUD user control that only loads its XAML.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Animais.Views.AnimalFichaViewDetalhes
{
    /// <summary>
    /// Lógica interna para PesagemListaView.xaml
    /// </summary>
    public partial class PesagemListaView : CustomCrudUserControl
    {
        public PesagemListaView()
        {
            InitializeComponent();
        }
    }
}
