/*
 * Code-behind for the purchase suggestion control; the constructor just loads its XAML markup
 * through the generated InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Modulo.SugestaoCompras.Views.SugestaoCompraFichaViewDetalhes
{
    /// <summary>
    /// Interação lógica para SugestaoCompraView.xaml
    /// </summary>
    public partial class SugestaoCompraView : UserControl
    {
        public SugestaoCompraView()
        {
            InitializeComponent();
        }
    }
}
