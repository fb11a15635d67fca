/*
 * Code-behind that only loads the XAML layout for the update-price-table screen.
 */
using System.Windows.Controls;

namespace Otus.Modulo.TabelasPreco.Views
{
    public partial class TabelaPrecoFichaAtualizarView : UserControl
    {
        public TabelaPrecoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
