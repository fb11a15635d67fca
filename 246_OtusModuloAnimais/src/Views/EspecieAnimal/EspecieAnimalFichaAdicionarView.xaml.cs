/*
 * Code-behind for a navigable WPF control registered in AnimalModulo. Its constructor does nothing
 * except load the layout from XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Animais.Views.EspecieAnimal
{
    /// <summary>
    /// Interaction logic for EspecieAnimalFichaAdicionarView.xaml
    /// </summary>
    public partial class EspecieAnimalFichaAdicionarView : UserControl
    {
        public EspecieAnimalFichaAdicionarView()
        {
            // This builds the XAML tree, so it must come before any use of named elements.
            InitializeComponent();
        }
    }
}
