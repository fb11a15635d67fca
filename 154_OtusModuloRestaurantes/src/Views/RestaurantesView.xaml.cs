/*
 * Code-behind for the restaurant module shell, which only loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Restaurantes.Views
{
    public partial class RestaurantesView : UserControl
    {
        public RestaurantesView()
        {
            InitializeComponent();
        }
    }
}
