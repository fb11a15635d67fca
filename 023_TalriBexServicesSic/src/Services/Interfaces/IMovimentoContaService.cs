/*
 * Asynchronously loads account movements, each tied to an account through its Bca_codigo field.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServicesSic.Objects.PagarReceber;

namespace TalriBex.ServicesSic.Services.Interfaces
{
    public interface IMovimentoContaService
    {
        Task<IEnumerable<MovimentoConta>> ObterMovimentosConta();
    }
}
