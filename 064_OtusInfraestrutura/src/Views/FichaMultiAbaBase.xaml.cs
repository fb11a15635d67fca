/*
 * Code-behind for a CustomUserControl subclass; its constructor only loads the XAML layout.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Infraestrutura.Views
{
    public partial class FichaMultiAbaBase : CustomUserControl
    {
        public FichaMultiAbaBase()
        {
            this.InitializeComponent();
        }
    }
}
