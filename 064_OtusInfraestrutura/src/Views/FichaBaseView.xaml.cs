/*
 * Code-behind for a user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    public partial class FichaBaseCallBackView : UserControl
    {
        public FichaBaseCallBackView()
        {
            this.InitializeComponent();
        }
    }
}
