/*
 * Code-behind for a CustomUserControl view; its constructor only loads the XAML content.
 */
using Otus.Infraestrutura.UserControls;
using System.Windows.Controls;
namespace Otus.Modulo.Movimentacoes.Base.Views.AlterarSituacao
{
	public partial class AlterarSituacaoView : CustomUserControl
	{
		public AlterarSituacaoView()
		{
			InitializeComponent();
		}
	}
}
