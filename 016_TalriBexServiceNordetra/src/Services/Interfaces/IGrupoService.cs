/*
 * Contract for asynchronously fetching the full list of stock groups.
 */
using TalriBex.ServiceNordetra.Objects.Estoques;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceNordetra.Services.Interfaces
{
	public interface IGrupoService
	{
		Task<IEnumerable<Tb_Est_Grupo>> ObterListaDeGrupos();
	}
}
