/*
 * Contract for asynchronously fetching the prescriptions list as SaidaMedicamentoConsumidor
 * records.
 */
using TalriBex.ServiceG5.Objects.Sngpc;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface IReceitaService
    {
        Task<IEnumerable<SaidaMedicamentoConsumidor>> ObterListaReceitas();
    }
}
