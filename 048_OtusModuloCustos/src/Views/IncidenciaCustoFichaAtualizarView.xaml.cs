/*
 * Code-behind for the update-incidence view; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Custos.Views
{
    public partial class IncidenciaCustoFichaAtualizarView : UserControl
    {
        public IncidenciaCustoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
