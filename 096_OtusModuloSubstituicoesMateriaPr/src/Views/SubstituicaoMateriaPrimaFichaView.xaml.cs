/*
 * Code-behind for the ficha view; it only loads the view's XAML-defined layout.
 */
using System.Windows.Controls;

namespace Otus.Modulo.SubstituicoesMateriaPrima.Views
{
	public partial class SubstituicaoMateriaPrimaFichaView:UserControl
	{
		public SubstituicaoMateriaPrimaFichaView()
		{
			InitializeComponent();
		}
	}
}
