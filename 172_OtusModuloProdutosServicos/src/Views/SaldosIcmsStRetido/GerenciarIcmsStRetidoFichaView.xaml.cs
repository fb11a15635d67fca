/*
 * Code-behind for a WPF user control that adds no logic of its own and only builds its markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.SaldosIcmsStRetido
{
    /// <summary>
    /// Interaction logic for GerenciarIcmsStRetidoFichaView.xaml
    /// </summary>
    public partial class GerenciarIcmsStRetidoFichaView : UserControl
    {
        public GerenciarIcmsStRetidoFichaView()
        {
            // Creates the elements and bindings declared in the XAML.
            InitializeComponent();
        }
    }
}
