/*
 * Code-behind for the navigable add view; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.AgrupamentoQuartos.Views
{
    public partial class AgrupamentoQuartoFichaAdicionarView : UserControl
    {
        public AgrupamentoQuartoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
