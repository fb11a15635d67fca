using System.Windows.Controls;

namespace Otus.Modulo.Relatorios.Views {
	/// <summary>
	/// Interaction logic for RelatorioListaView.xaml
	/// </summary>
	public partial class RelatorioListaView: UserControl {
		/// <summary>
		/// Code-behind only; the list screen is a bare ScrollViewer with no logic here.
		/// </summary>
		public RelatorioListaView() {
			InitializeComponent();
		}
	}
}
