/*
 * Code-behind for the contract details view. It derives from CustomUserControl instead of
 * UserControl, and its constructor only loads the XAML markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;
using Otus.Infraestrutura.UserControls.TabelaPrecoItemParameter;

namespace Otus.Modulo.GestaoContratos.Views.GestaoContratoFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for GestaoContratoView.xaml
    /// </summary>
    public partial class GestaoContratoView : CustomUserControl
    {
        public GestaoContratoView()
        {
            InitializeComponent();
        }
    }
}
