/*
 * Code-behind for the shift-closing form; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Turnos.Views
{
	public partial class TurnoFechamentoFichaView : UserControl
	{
        public TurnoFechamentoFichaView()
        {
            InitializeComponent();
        }
    }
}
