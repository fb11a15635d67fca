/*
 * Code-behind for an advanced filter panel deriving from the WPF UserControl; construction only
 * loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views
{
	/// <summary>
	/// Interaction logic for FiltroAvancadoGestaoContrato.xaml
	/// </summary>
	public partial class FiltroAvancadoGestaoContrato : System.Windows.Controls.UserControl
	{
		public FiltroAvancadoGestaoContrato()
		{
			this.InitializeComponent();
		}
	}
}
