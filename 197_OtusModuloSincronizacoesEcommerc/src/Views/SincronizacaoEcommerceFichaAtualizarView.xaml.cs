/*
 * Code-behind for SincronizacaoEcommerceFichaAtualizarView. It does nothing beyond building the
 * controls defined in its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.SincronizacoesEcommerce.Views
{
    /// <summary>
    /// Interaction logic for SincronizacaoEcommerceFichaAtualizarView.xaml
    /// </summary>
    public partial class SincronizacaoEcommerceFichaAtualizarView : UserControl
    {
        public SincronizacaoEcommerceFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
