/*
 * Code-behind for the contract add form view. The constructor only loads the XAML markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GestaoContratos.Views
{
    /// <summary>
    /// Interaction logic for GestaoContratoFichaAdicionarView.xaml
    /// </summary>
    public partial class GestaoContratoFichaAdicionarView : UserControl
    {
        public GestaoContratoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
