/*
 * Contract for fetching stock records and building product and service entries. Building needs
 * state tax rules and string-keyed units of measure, so fetch those first.
 */
using TalriBex.ServiceNordetra.Objects.Estoques;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceNordetra.Services.Interfaces
{
	public interface IEstoqueService
	{
		Task<IEnumerable<Tb_Estoque>> ObterListaDeEstoques();
		Task<IEnumerable<ProdutoServico>> ObterListaDeProdutosServicos(IEnumerable<TributacaoEstadual> tributacoesEstaduais, ILookup<string, Tb_Uni_Medida> unidadesMedidas);
	}
}
