/*
 * Code-behind for FeriadoFichaAdicionarView that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Feriados.Views
{
    public partial class FeriadoFichaAdicionarView : UserControl
    {
        public FeriadoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
