/*
 * Shows the movements of a record as a list without search, turning each movement into a removable
 * row.
 */
using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.DeclaracoesExportacao.ViewModels
{
	public class ListaMovimentacaoViewModel : ListaItensNaFichaSemPesquisaBase<ItemMovimentacaoViewModel, MovimentacaoDto>
	{
		public ListaMovimentacaoViewModel(IEnumerable<MovimentacaoDto> movimentacoes)
			: base(movimentacoes)
		{
			// Runs after the base constructor has taken the movements, so Itens is already filled
			// and each one gets a row.
			ListaPesquisa.Adicionar(Itens.Select(CriarItem));
		}

		protected override ItemMovimentacaoViewModel CriarItem(MovimentacaoDto movimentacao)
		{
			// Each row's remove action calls RemoverItemListaPesquisa.
			return new ItemMovimentacaoViewModel(movimentacao, RemoverItemListaPesquisa);
		}
	}
}
