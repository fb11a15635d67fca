/*
 * Code-behind for the contract-type add form view. The constructor only loads the XAML markup
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.GestaoContratos.Views.TiposContrato
{
    /// <summary>
    /// Interaction logic for TipoContratoFichaAdicionarView.xaml
    /// </summary>
    public partial class TipoContratoFichaAdicionarView : UserControl
    {
        public TipoContratoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
