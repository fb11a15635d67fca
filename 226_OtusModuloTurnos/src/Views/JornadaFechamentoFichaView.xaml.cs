/*
 * Code-behind for the workday-closing form; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Turnos.Views
{
	public partial class JornadaFechamentoFichaView : UserControl
	{
        public JornadaFechamentoFichaView()
        {
            InitializeComponent();
        }
    }
}
