/*
 * Code-behind for the restaurant screen, which only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Restaurantes.Views
{
    public partial class RestauranteView : UserControl
    {
        public RestauranteView()
        {
            InitializeComponent();
        }
    }
}
