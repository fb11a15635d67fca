/*
 * Code-behind for the add form view. InitializeComponent loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.RelacoesEspecieConta.Views
{
	public partial class RelacaoEspecieContaFichaAdicionarView : UserControl
	{
		public RelacaoEspecieContaFichaAdicionarView()
		{
			this.InitializeComponent();
		}
	}
}
