/*
 * Code-behind for a WPF user control that adds nothing beyond loading the layout defined in its
 * XAML.
 */
using Otus.Infraestrutura.DataGridUtilities;
using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.PlanosContaContabil
{
    /// <summary>
    /// Interação lógica para PlanoContaContabilFichaAdicionarView.xaml
    /// </summary>
    public partial class PlanoContaContabilFichaAdicionarView : UserControl
    {
        public PlanoContaContabilFichaAdicionarView()
        {
            // Loads the XAML markup; no named element exists before this call returns.
            InitializeComponent();
        }
    }
}
