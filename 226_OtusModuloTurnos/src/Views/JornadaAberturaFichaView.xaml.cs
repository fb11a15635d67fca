/*
 * Code-behind for the workday-opening form; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Turnos.Views
{
	public partial class JornadaAberturaFichaView : UserControl
	{
        public JornadaAberturaFichaView()
        {
            InitializeComponent();
        }
    }
}
