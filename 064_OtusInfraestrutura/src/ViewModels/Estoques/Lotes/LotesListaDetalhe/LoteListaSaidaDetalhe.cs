/*
 * List of lot forms for stock exits; it fixes the form type to LoteFichaSaidaDetalhe and passes
 * the lots and the company stock to its base.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesFichaDetalhe;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesListaDetalhe
{
	public class LoteListaSaidaDetalhe : LoteListaManutencaoDetalhe<LoteFichaSaidaDetalhe>
	{
		public LoteListaSaidaDetalhe(IEnumerable<LoteDto> dtos, EstoqueLoteDto estoqueProdutoEmpresa)
			: base(dtos, estoqueProdutoEmpresa)
		{
		}
	}
}
