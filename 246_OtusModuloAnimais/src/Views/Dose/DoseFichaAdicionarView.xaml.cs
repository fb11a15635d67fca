/*
 * Code-behind for a WPF control that AnimalModulo registers for navigation. The constructor only
 * builds its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Animais.Views.Dose
{
    /// <summary>
    /// Interaction logic for DoseFichaAdicionarView.xaml
    /// </summary>
    public partial class DoseFichaAdicionarView : UserControl
    {
        public DoseFichaAdicionarView()
        {
            // This creates the elements declared in the XAML.
            InitializeComponent();
        }
    }
}
