/*
 * Code-behind for a plain UserControl; all its content comes from the paired XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.DavOs
{
    /// <summary>
    /// Interaction logic for DavOsFichaAdicionarView.xaml
    /// </summary>
    public partial class DavOsFichaAdicionarView : UserControl
    {
        public DavOsFichaAdicionarView()
        {
            // Must stay first so that the markup's elements exist before use.
            InitializeComponent();
        }
    }
}
