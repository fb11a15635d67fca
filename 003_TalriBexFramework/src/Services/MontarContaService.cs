/*
 * Reads account records from the application service, converts each to a domain Conta, and wraps
 * it in a Persistent that carries the record's Id. The same wrapped list is later passed back to
 * be saved: each Conta is added to the write repository, and then a summary of every saved account
 * is loaded into InformacaoSalva. For each account the summary holds its Id, the wrapper's
 * Identificador, and whether it is an AgenciaBoleto.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Projections.PagamentosRecebimentos;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarContaService : IMontarContaService
    {
        private readonly IContaAppService _contaAppService;
        private readonly IContaRepositoryWrite _contaRepositoryWrite;

        public MontarContaService(IContaAppService contaAppService, IContaRepositoryWrite contaRepositoryWrite)
        {
            _contaAppService = contaAppService;
            _contaRepositoryWrite = contaRepositoryWrite;
        }

        private Conta RetornaObjetoConta(ContaConversao contaConversao)
        {
            return ContaProjection.RetornaObjetoConta(contaConversao);
        }

        public async Task<IEnumerable<Persistent<Conta>>> MontarListaContas()
        {
            var contas = await _contaAppService.ObterListaDeContas();

            var contasDomain = Enumerable.Empty<Persistent<Conta>>();

            // The conversion runs on a separate task. ToList is called inside the lambda, so every
            // Conta is built there rather than when the caller first enumerates the result.
            await Task.Factory.StartNew(() =>
            {
                contasDomain = contas.Select(contaConversao => new Persistent<Conta>(contaConversao.Id,
                    RetornaObjetoConta(contaConversao))).ToList();
            });

            return contasDomain;
        }

        public async Task SalvarListaContas(IEnumerable<Persistent<Conta>> contas)
        {
            // An empty list returns early, so neither the repository nor InformacaoSalva is
            // touched.
            if (!contas.Any()) return;

            await Task.Factory.StartNew(() =>
            {
                foreach (var conta in contas.Select(g => g.Obj))
                    _contaRepositoryWrite.Add(conta);
            });

            // This runs only after the add task has finished. Each ContaDb gets the Conta's Id as
            // a string, the wrapper's Identificador, and true when the Conta is an AgenciaBoleto.
            InformacaoSalva.Init().CarregarContas(contas
                .Select(persisent => new { persisent, conta = persisent.Obj })
                .Select(b => new { b, contaBoleto = b.conta is AgenciaBoleto })
                .Select(b => new Database.Models.ContaDb(b.b.conta.Id.ToString(), b.b.persisent.Identificador,
                    b.contaBoleto)).ToList());
        }
    }
}
