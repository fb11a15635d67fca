/*
 * Code-behind for a navigable WPF control registered by AnimalModulo, with no behaviour beyond
 * loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Animais.Views.Posologia
{
    /// <summary>
    /// Interaction logic for PosologiaFichaAtualizarView.xaml
    /// </summary>
    public partial class PosologiaFichaAtualizarView : UserControl
    {
        public PosologiaFichaAtualizarView()
        {
            // This must run before any named element is used.
            InitializeComponent();
        }
    }
}
