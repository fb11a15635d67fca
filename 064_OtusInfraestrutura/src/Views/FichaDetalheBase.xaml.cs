/*
 * Code-behind for a CustomCrudUserControl subclass; its constructor only loads the XAML layout.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Infraestrutura.Views
{
    public partial class FichaDetalheBase : CustomCrudUserControl
    {
        public FichaDetalheBase()
        {
            this.InitializeComponent();
        }
    }
}
