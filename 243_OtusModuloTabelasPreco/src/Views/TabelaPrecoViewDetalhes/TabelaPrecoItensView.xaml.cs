/*
 * Code-behind that only loads the XAML layout for the price-table items view.
 */
using System.Windows.Controls;

namespace Otus.Modulo.TabelasPreco.Views.TabelaPrecoViewDetalhes
{
    public partial class TabelaPrecoItensView : UserControl
    {
        public TabelaPrecoItensView()
        {
            this.InitializeComponent();
        }
    }
}
