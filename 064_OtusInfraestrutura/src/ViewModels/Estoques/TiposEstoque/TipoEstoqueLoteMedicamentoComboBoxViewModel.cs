/*
 * Lot combo for medicine products: after the generic combo has built its grade and serial options,
 * it adds a lot option, backed by a blank lot DTO unless the DTO is exactly a lot DTO, when the
 * DTO is a null-object or allows initial stock. Then it selects again.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using System;

namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{

	public class TipoEstoqueLoteMedicamentoComboBoxViewModel : TipoEstoqueComboBoxViewModel<SeriaisViewModel.SerialCadastroViewModel, GradePrincipalCadastroViewModel, LotesViewModel.LoteCadastroViewModel>
	{
		public TipoEstoqueLoteMedicamentoComboBoxViewModel(EstoqueDto estoqueDto) : base(estoqueDto)
		{
			if (HelperObject.Is<EstoqueDtoNull>(estoqueDto) || estoqueDto.PodeAdicionarEstoqueInicial)
				this.AdicionarProjetar(new Lote<LotesViewModel.LoteCadastroViewModel>(HelperObject.Is<EstoqueDtoNull>(estoqueDto) || !HelperObject.IsExactlyObject<EstoqueLoteDto>(estoqueDto) ? new EstoqueLoteDto() : estoqueDto));
			// Selection is repeated because the lot option was added after the base chose; unlike
			// the plain lot combo, this keeps the DTO's own type selected when its text matches.
			if (HelperObject.IsExactlyObject<EstoqueLoteDto>(estoqueDto))
				Posicionar(x => x.Descricao.Equals(estoqueDto.ToText));
			else if (HelperObject.IsExactlyObject<EstoqueGradeDto>(estoqueDto))
				Posicionar(x => x.Descricao.Equals(estoqueDto.ToText));
			else if (HelperObject.IsExactlyObject<EstoqueSerialDto>(estoqueDto))
				Posicionar(x => x.Descricao.Equals(estoqueDto.ToText));
			else
				PosicionarNoPrimeiro();
		}
	}
}
