/*
 * Code-behind for the update view; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.CartasCorrecao.Views
{
    public partial class CartaCorrecaoFichaAtualizarView : UserControl
    {
        public CartaCorrecaoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
