/*
 * Code-behind for FormatoAroView that only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pessoas.Views.FormatosAro.FormatoAroFichaViewDetalhes
{
    public partial class FormatoAroView : UserControl
    {
        public FormatoAroView()
        {
            InitializeComponent();
        }
    }
}
