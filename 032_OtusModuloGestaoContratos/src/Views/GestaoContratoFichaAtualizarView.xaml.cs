/*
 * Code-behind for the contract update form view. The constructor only loads the XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GestaoContratos.Views
{
    /// <summary>
    /// Interaction logic for GestaoContratoFichaAtualizarView.xaml
    /// </summary>
    public partial class GestaoContratoFichaAtualizarView : UserControl
    {
        public GestaoContratoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
