/*
 * Code-behind that only loads its XAML markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.PontoDeVendas.Views
{
    public partial class PontoDeVendasView : UserControl
    {
        public PontoDeVendasView()
        {
            InitializeComponent();
        }
    }
}
