/*
 * Code-behind for the add-cost view; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Custos.Views
{
    public partial class CustoFichaAdicionarView : UserControl
    {
        public CustoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
