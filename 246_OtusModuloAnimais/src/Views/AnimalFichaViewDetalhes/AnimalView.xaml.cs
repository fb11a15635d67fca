/*
 * Code-behind for the animal details control, which only loads its XAML.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Animais.Views.AnimalFichaViewDetalhes
{
    /// <summary>
    /// Lógica interna para AnimalView.xaml
    /// </summary>
    public partial class AnimalView : CustomUserControl
    {
        public AnimalView()
        {
            InitializeComponent();
        }
    }
}
