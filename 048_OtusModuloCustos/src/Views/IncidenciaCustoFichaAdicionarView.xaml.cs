/*
 * Code-behind for the add-incidence view; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Custos.Views
{
    public partial class IncidenciaCustoFichaAdicionarView : UserControl
    {
        public IncidenciaCustoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
