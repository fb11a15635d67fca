/*
 * Lot screen for stock exits: it plugs the exit list and form types into the movement base and
 * returns false from PodeAdicionar, which turns off adding lots here; the parameterless
 * constructor starts from an empty EstoqueLoteDto.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesFichaDetalhe;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesListaDetalhe;

namespace Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel
{
	public class LoteSaidaViewModel : LoteMovimentacaoViewModelBase<LoteListaSaidaDetalhe, LoteFichaSaidaDetalhe, LoteSaidaViewModel>, IEstoqueSaida
	{
		public LoteSaidaViewModel()
			: base(new EstoqueLoteDto())
		{
		}

		public LoteSaidaViewModel(EstoqueLoteDto estoqueLoteDto)
			: base(estoqueLoteDto)
		{
		}

		protected override bool PodeAdicionar()
		{
			return false;
		}
	}
}
