/*
 * Code-behind for the shift closing-check form; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Turnos.Views
{
	public partial class TurnoConferenciaFechamentoFichaView : UserControl
	{
        public TurnoConferenciaFechamentoFichaView()
        {
            InitializeComponent();
        }
    }
}
