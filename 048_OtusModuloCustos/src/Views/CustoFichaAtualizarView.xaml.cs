/*
 * Code-behind for the update-cost view; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Custos.Views
{
    public partial class CustoFichaAtualizarView : UserControl
    {
        public CustoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
