namespace Otus.Modulo.SimuladorCustos.Views
{
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for SimuladorCustoFichaView.xaml
	/// </summary>
	public partial class SimuladorCustoFichaView : UserControl
    {
		/// <summary>
		/// Contains only the product and cost search buttons bound to the view model.
		/// </summary>
		public SimuladorCustoFichaView()
		{
			InitializeComponent();
		}
    }
}
