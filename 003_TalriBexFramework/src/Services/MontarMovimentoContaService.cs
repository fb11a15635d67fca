/*
 * Converts every source account movement into a domain MovimentoConta and saves them in one bulk
 * call. MontarListaMovimentosContas loads all records, projects them on a background task and
 * pairs each result with its source Id. SalvarListaMovimentosContas takes that list and writes the
 * domain objects.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.DomainUtil.Repositories.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Projections.PagamentosRecebimentos;
using TalriBex.Framework.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;

namespace TalriBex.Framework.Services
{
    public class MontarMovimentoContaService : IMontarMovimentoContaService
    {
        private readonly IMovimentoContaAppService _movimentoContaAppService;
        private readonly IMovimentoContaConversorRepositoryWrite _movimentoContaRepositoryWrite;

        public MontarMovimentoContaService(IMovimentoContaAppService movimentoContaAppService, IMovimentoContaConversorRepositoryWrite movimentoContaRepositoryWrite)
        {
            _movimentoContaAppService = movimentoContaAppService;
            _movimentoContaRepositoryWrite = movimentoContaRepositoryWrite;
        }

        private MovimentoConta RetornaObjetoMovimentoConta(MovimentoContaConversao movimentoContaConversao) =>
            MovimentoContaProjection.RetornaObjetoMovimentoConta(movimentoContaConversao);

        public async Task<IEnumerable<Persistent<MovimentoConta>>> MontarListaMovimentosContas()
        {
            var movimentosContas = await _movimentoContaAppService.ObterListaDeMovimentosContas();
            var movimentosContaDomain = new List<Persistent<MovimentoConta>>();

            // The lambda replaces the captured placeholder list. Awaiting it before returning
            // means the caller gets the filled list, with one entry per source record, not the
            // empty one.
            await Task.Factory.StartNew(() => movimentosContaDomain = movimentosContas.Select(p => new Persistent<MovimentoConta>(p.Id, RetornaObjetoMovimentoConta(p))).ToList());

            return movimentosContaDomain;
        }

        public async Task SalvarListaMovimentosContas(IEnumerable<Persistent<MovimentoConta>> movimentosContas)
        {
            // An empty list skips the repository entirely; otherwise all objects go in a single
            // AddAsync.
            if (!movimentosContas.Any())
                return;

            await _movimentoContaRepositoryWrite.AddAsync(movimentosContas.Select(p => p.Obj).ToList());
        }
    }
}
