/*
 * Code-behind that only loads its XAML markup; SngpcModulo registers this view for navigation.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Modulo.Sngpcs.Views
{
    /// <summary>
    /// Interaction logic for GerarInventarioSngpcFichaView.xaml
    /// </summary>
    public partial class GerarInventarioSngpcFichaView
    {
        public GerarInventarioSngpcFichaView()
        {
            InitializeComponent();
        }
    }
}
