/*
 * Code-behind for a filter panel that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views {
	public partial class FiltroAvancadoOrdemProducao : UserControl {
        public FiltroAvancadoOrdemProducao()
        {
			InitializeComponent();
		}
	}
}
