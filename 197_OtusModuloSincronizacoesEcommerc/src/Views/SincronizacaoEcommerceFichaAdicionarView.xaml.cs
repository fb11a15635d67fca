/*
 * Code-behind for SincronizacaoEcommerceFichaAdicionarView. It does nothing beyond building the
 * controls defined in its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.SincronizacoesEcommerce.Views
{
    /// <summary>
    /// Interaction logic for SincronizacaoEcommerceFichaAdicionarView.xaml
    /// </summary>
    public partial class SincronizacaoEcommerceFichaAdicionarView : UserControl
    {
        public SincronizacaoEcommerceFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
