/*
 * Code-behind for a WPF UserControl with no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Movimentacoes.Saidas.Views.Dav
{
    /// <summary>
    /// Interaction logic for DavFichaAtualizarView.xaml
    /// </summary>
    public partial class DavFichaAtualizarView : UserControl
    {
        public DavFichaAtualizarView()
        {
            // Creates the element tree declared in the matching markup.
            InitializeComponent();
        }
    }
}
