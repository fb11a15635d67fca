/*
 * Turns payment and receipt rows into account movements, keeping only rows that are Quitado and
 * not Cancelado. One id counter is passed by reference to every MovimentoConta constructor, so the
 * movements share one numbering sequence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.ServiceDfe.Objects.PagamentosRecebimentos;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.ServiceDfe.Services
{
    public class MovimentoContaService : IMovimentoContaService
    {
        public async Task<IEnumerable<MovimentoConta>> ObterListaDeMovimentosContas(IEnumerable<PagarReceberArquivo> pagamentosRecebimentosArquivo)
        {
            var id = 0;
            var movimentosContas = (from pagarReceberArquivo in pagamentosRecebimentosArquivo where pagarReceberArquivo.Quitado && !pagarReceberArquivo.Cancelado select new MovimentoConta(ref id, pagarReceberArquivo)).ToList();

            return await Task.FromResult(movimentosContas);
        }
    }
}
