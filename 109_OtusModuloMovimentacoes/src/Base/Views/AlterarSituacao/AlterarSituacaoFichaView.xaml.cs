/*
 * Code-behind for a plain UserControl that only loads its XAML content.
 */
using System.Windows.Controls;
namespace Otus.Modulo.Movimentacoes.Base.Views.AlterarSituacao
{
	public partial class AlterarSituacaoFichaView : UserControl
	{
		public AlterarSituacaoFichaView()
		{
			InitializeComponent();
		}
	}
}
