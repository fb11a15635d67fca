/*
 * Code-behind for FormatoAroFichaAdicionarView that only loads its XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pessoas.Views.FormatosAro
{
    public partial class FormatoAroFichaAdicionarView : UserControl
    {
        public FormatoAroFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
