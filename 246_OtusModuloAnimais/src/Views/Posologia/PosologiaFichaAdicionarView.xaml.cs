/*
 * Code-behind for a WPF control registered for navigation in AnimalModulo; the constructor only
 * loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Animais.Views.Posologia
{
    /// <summary>
    /// Interaction logic for PosologiaFichaAdicionarView.xaml
    /// </summary>
    public partial class PosologiaFichaAdicionarView : UserControl
    {
        public PosologiaFichaAdicionarView()
        {
            // This creates the controls declared in the markup.
            InitializeComponent();
        }
    }
}
