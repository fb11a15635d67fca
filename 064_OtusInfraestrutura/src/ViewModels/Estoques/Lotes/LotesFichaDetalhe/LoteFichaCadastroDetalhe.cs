/*
 * Lot form used when registering lots: it is the only form type whose IsReadOnly is false and
 * whose block and unblock commands can run, and it fills TiposEstoque with the registration
 * variants of the serial, grade and lot view models.
 */
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesFichaDetalhe
{
	public class LoteFichaCadastroDetalhe : LoteFichaManutencaoDetalhe
	{
		public LoteFichaCadastroDetalhe(LoteDto dto) : base(dto)
		{
		}

		protected override void CriarTiposEstoque()
		{
			TiposEstoque = new TipoEstoqueComboBoxViewModel<SerialCadastroViewModel, GradePrincipalCadastroViewModel, LoteCadastroViewModel>(EstoqueProdutoEmpresa);
		}
	}
}
