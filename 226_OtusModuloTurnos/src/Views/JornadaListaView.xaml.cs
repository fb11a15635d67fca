/*
 * Code-behind for the workday list screen; it only loads its markup.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Turnos.Views
{
	public partial class JornadaListaView : UserControl
	{
        public JornadaListaView()
        {
            InitializeComponent();
        }
    }
}
