/*
 * Builds the list of lots for registration: every LoteDto becomes a LoteFichaCadastroDetalhe, and
 * only after all of them are added is each one projected, which also creates its stock-type combo.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesFichaDetalhe;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesListaDetalhe
{
	public class LoteListaCadastroDetalhe : LoteListaManutencaoDetalhe
	{
		public LoteListaCadastroDetalhe(IEnumerable<LoteDto> dtos)
			: base(dtos)
		{
		}

		public override void ProjectedAsViewModel()
		{
			foreach (LoteDto loteDto in Dtos)
			{
				Adicionar(new LoteFichaCadastroDetalhe(loteDto));
			}
			foreach (LoteFichaManutencaoDetalhe loteFichaManutencaoDetalhe in Itens)
			{
				loteFichaManutencaoDetalhe.ProjectedAsViewModel();
			}
		}
	}
}
