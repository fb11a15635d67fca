/*
 * Code-behind for the Box add view; InitializeComponent loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Boxes.Views
{
    public partial class BoxFichaAdicionarView : UserControl
    {
        public BoxFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
