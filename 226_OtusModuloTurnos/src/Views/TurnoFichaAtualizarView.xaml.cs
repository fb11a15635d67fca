/*
 * Code-behind for the update-shift form; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Turnos.Views
{
    public partial class TurnoFichaAtualizarView : UserControl
    {
        public TurnoFichaAtualizarView()
        {
            InitializeComponent();
        }
    }
}
