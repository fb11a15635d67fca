/*
 * Code-behind for the price-change update UserControl; its constructor only loads the XAML through
 * InitializeComponent.
 */
#region Using

using System.Windows.Controls;

#endregion

namespace Otus.Modulo.ProdutosServicos.Views.AlteracoesPreco
{
    /// <summary>
    /// Interaction logic for AlteracaoPrecoFichaAtualizarView.xaml
    /// </summary>
    public partial class AlteracaoPrecoFichaAtualizarView : UserControl
    {
        public AlteracaoPrecoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
