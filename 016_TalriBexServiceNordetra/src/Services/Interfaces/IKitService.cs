/*
 * Contract for asynchronously fetching the list of kits as Tb_Est_Kit records.
 */
using TalriBex.ServiceNordetra.Objects.Estoques;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceNordetra.Services.Interfaces
{
	public interface IKitService
	{
		Task<IEnumerable<Tb_Est_Kit>> ObterListaKits();
	}
}
