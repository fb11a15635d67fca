/*
 * Plain code-behind that only builds the controls declared in this view's XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.AnunciosShopee.Views
{
	public partial class AnuncioShopeeFichaAtualizarView: UserControl
	{
		public AnuncioShopeeFichaAtualizarView()
		{
			InitializeComponent();
		}
	}
}
