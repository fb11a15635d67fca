/*
 * Code-behind for the add view; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.CartasCorrecao.Views
{
    public partial class CartaCorrecaoFichaAdicionarView : UserControl
    {
        public CartaCorrecaoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
