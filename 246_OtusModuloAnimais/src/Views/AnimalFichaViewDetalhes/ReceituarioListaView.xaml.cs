/*
 * Code-behind for the prescription list, a CRUD user control that only loads its XAML markup.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Animais.Views.AnimalFichaViewDetalhes
{
    /// <summary>
    /// Lógica interna para ReceituarioListaView.xaml
    /// </summary>
    public partial class ReceituarioListaView : CustomCrudUserControl
    {
        public ReceituarioListaView()
        {
            InitializeComponent();
        }
    }
}
