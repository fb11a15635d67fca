/*
 * Code-behind for a plain user control; its constructor only loads the XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    public partial class ListaBaseListViewFocusable : UserControl
    {
        public ListaBaseListViewFocusable()
        {
            this.InitializeComponent();
        }
    }
}
