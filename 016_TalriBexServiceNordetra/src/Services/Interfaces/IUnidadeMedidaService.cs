/*
 * Contract for asynchronously fetching units of measure, which the stock service expects grouped
 * by a string key.
 */
using TalriBex.ServiceNordetra.Objects.Estoques;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceNordetra.Services.Interfaces
{
	public interface IUnidadeMedidaService
	{
		Task<IEnumerable<Tb_Uni_Medida>> ObterListaDeUnidadesDeMedida();
	}
}
