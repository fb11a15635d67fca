/*
 * Code-behind for a plain WPF UserControl whose constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.Dav
{
    /// <summary>
    /// Interaction logic for DavFichaAdicionarView.xaml
    /// </summary>
    public partial class DavFichaAdicionarView : UserControl
    {
        public DavFichaAdicionarView()
        {
            // Named elements from the XAML exist only after this call.
            InitializeComponent();
        }
    }
}
