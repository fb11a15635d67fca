/*
 * Code-behind for SincronizacaoQuantidadeEcommerceFichaView. It does nothing beyond building the
 * controls defined in its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.SincronizacoesEcommerce.Views
{
    /// <summary>
    /// Interaction logic for SincronizacaoQuantidadeEcommerceFichaView.xaml
    /// </summary>
    public partial class SincronizacaoQuantidadeEcommerceFichaView : UserControl
    {
        public SincronizacaoQuantidadeEcommerceFichaView()
        {
            InitializeComponent();
        }
    }
}
