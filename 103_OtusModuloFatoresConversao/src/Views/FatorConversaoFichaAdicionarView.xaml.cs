/*
 * Code-behind for the add view; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.FatoresConversao.Views
{
    public partial class FatorConversaoFichaAdicionarView : UserControl
    {
        public FatorConversaoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
