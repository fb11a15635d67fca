/*
 * Code-behind for the update view; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.FatoresConversao.Views
{
    public partial class FatorConversaoFichaAtualizarView : UserControl
    {
        public FatorConversaoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
