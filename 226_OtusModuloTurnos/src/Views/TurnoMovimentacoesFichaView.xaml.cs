/*
 * Code-behind for the shift movements form; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Turnos.Views
{
	public partial class TurnoMovimentacoesFichaView : UserControl
	{
        public TurnoMovimentacoesFichaView()
        {
            InitializeComponent();
        }
    }
}
