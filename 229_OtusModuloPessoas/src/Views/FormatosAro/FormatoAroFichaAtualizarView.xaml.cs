/*
 * Code-behind for FormatoAroFichaAtualizarView that only loads its XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Pessoas.Views.FormatosAro
{
    public partial class FormatoAroFichaAtualizarView : UserControl
    {
        public FormatoAroFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
