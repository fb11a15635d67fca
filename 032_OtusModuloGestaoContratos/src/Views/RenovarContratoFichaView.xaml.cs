/*
 * Code-behind for the single-contract renewal form. The constructor only loads the XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GestaoContratos.Views
{
    /// <summary>
    /// Interaction logic for RenovarContratoFichaView.xaml
    /// </summary>
    public partial class RenovarContratoFichaView : UserControl
    {
        public RenovarContratoFichaView()
        {
            InitializeComponent();
        }
    }
}
