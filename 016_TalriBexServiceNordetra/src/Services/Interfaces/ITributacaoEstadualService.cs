/*
 * Contract for fetching state tax rules, either unrestricted or from a given set of stock records.
 * The result feeds the product and service query.
 */
using TalriBex.ServiceNordetra.Objects.Estoques;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceNordetra.Services.Interfaces
{
	public interface ITributacaoEstadualService
	{
		Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais();
		Task<IEnumerable<TributacaoEstadual>> ObterListaDeTributacoesEstaduais(IEnumerable<Tb_Estoque> estoques);
	}
}
