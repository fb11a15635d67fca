/*
 * Code-behind for the add-shift form; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Turnos.Views
{
    public partial class TurnoFichaAdicionarView : UserControl
    {
        public TurnoFichaAdicionarView()
        {
            InitializeComponent();
        }
    }
}
