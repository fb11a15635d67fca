/*
 * Code-behind for a WPF UserControl whose only work is loading its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.DavOs
{
    /// <summary>
    /// Interaction logic for DavOsFichaAtualizarView.xaml
    /// </summary>
    public partial class DavOsFichaAtualizarView : UserControl
    {
        public DavOsFichaAtualizarView()
        {
            // Instantiates the controls and bindings declared in the markup.
            InitializeComponent();
        }
    }
}
