namespace Otus.Modulo.SimuladorCustos.Views
{
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for SimuladorCustosView.xaml
	/// </summary>
	public partial class SimuladorCustosView : UserControl
    {
		/// <summary>
		/// Empty host view for the simulator module region.
		/// </summary>
		public SimuladorCustosView()
		{
			InitializeComponent();
		}
    }
}
