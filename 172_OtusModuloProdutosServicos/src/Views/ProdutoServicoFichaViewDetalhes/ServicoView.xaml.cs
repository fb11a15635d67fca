/*
 * Code-behind for a control deriving from CustomUserControl rather than UserControl, so it gets
 * whatever that base adds, while its layout comes only from XAML.
 */
using MelriRa.Infrastructure.Crosscutting.Style;
using Otus.Infraestrutura.UserControls;
using Otus.Modulo.ProdutosServicos.ViewModels.ProdutoServicoFichaViewModelDetalhes;
using System.Windows;
using System.Windows.Controls;
using MelriRa.Infrastructure.Crosscutting;

namespace Otus.Modulo.ProdutosServicos.Views.ProdutoServicoFichaViewDetalhes
{
    /// <summary>
    /// Interação lógica para ServicoView.xaml
    /// </summary>
    public partial class ServicoView : CustomUserControl
    {
        public ServicoView()
        {
            // Runs after the CustomUserControl base constructor has finished, then builds the XAML
            // element tree.
            InitializeComponent();
        }
    }
}
