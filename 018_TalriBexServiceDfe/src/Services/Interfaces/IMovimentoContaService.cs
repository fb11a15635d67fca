/*
 * Contract for building account movements, asynchronously, from payment and receipt records read
 * from a file.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceDfe.Objects.PagamentosRecebimentos;

namespace TalriBex.ServiceDfe.Services.Interfaces
{
    public interface IMovimentoContaService
    {
        Task<IEnumerable<MovimentoConta>> ObterListaDeMovimentosContas(IEnumerable<PagarReceberArquivo> pagamentosRecebimentosArquivo);
    }
}
