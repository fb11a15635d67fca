/*
 * Code-behind for a plain user control that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
    public partial class FiltroAvancado : UserControl
    {
        public FiltroAvancado()
        {
            this.InitializeComponent();
        }
    }
}
