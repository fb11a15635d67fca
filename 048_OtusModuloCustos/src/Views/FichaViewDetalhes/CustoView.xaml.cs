/*
 * Code-behind for the cost detail control; it only loads its XAML.
 */
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Custos.Views.FichaViewDetalhes
{
    public partial class CustoView : CustomUserControl
    {
        public CustoView()
        {
            InitializeComponent();
        }
    }
}
