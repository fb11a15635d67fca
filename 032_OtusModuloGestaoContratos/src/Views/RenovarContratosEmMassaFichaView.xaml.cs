/*
 * Code-behind for the bulk contract renewal form. The constructor only loads the XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GestaoContratos.Views
{
    /// <summary>
    /// Interaction logic for RenovarContratosEmMassaFichaView.xaml
    /// </summary>
    public partial class RenovarContratosEmMassaFichaView : UserControl
    {
        public RenovarContratosEmMassaFichaView()
        {
            InitializeComponent();
        }
    }
}
