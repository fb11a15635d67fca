/*
 * Code-behind for a WPF control that AnimalModulo registers for navigation. The constructor only
 * builds its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Animais.Views.RacaAnimal
{
    /// <summary>
    /// Interaction logic for RacaAnimalFichaAdicionarView.xaml
    /// </summary>
    public partial class RacaAnimalFichaAdicionarView : UserControl
    {
        public RacaAnimalFichaAdicionarView()
        {
            // This creates the elements declared in the markup.
            InitializeComponent();
        }
    }
}
