/*
 * Declares an asynchronous fetch that returns one issuer record.
 */
using TalriBex.ServiceNordetra.Objects.Pessoas;
using System.Threading.Tasks;

namespace TalriBex.ServiceNordetra.Services.Interfaces
{
	public interface IEmitenteService
	{
		Task<Tb_Emitente> ObterEmitente();
	}
}
