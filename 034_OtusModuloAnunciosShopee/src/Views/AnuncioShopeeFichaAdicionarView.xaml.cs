/*
 * Code-behind with no logic; its constructor only builds the control tree declared in XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.AnunciosShopee.Views
{
	public partial class AnuncioShopeeFichaAdicionarView: UserControl
	{
		public AnuncioShopeeFichaAdicionarView()
		{
			InitializeComponent();
		}
	}
}
