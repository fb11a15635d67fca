/*
 * Code-behind for the update form view. InitializeComponent loads its XAML.
 */
using System.Windows.Controls;

namespace Otus.Modulo.RelacoesEspecieConta.Views
{
	public partial class RelacaoEspecieContaFichaAtualizarView : UserControl
	{
		public RelacaoEspecieContaFichaAtualizarView()
		{
			this.InitializeComponent();
		}
	}
}
