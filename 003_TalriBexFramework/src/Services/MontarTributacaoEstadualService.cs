/*
 * Turns the records returned by the state taxation app service into TributacaoEstadual objects,
 * each wrapped in a Persistent, and later saves such a list. MontarListaTributacoesEstaduais first
 * sets up the shared InformacaoPadrao state through InicializarDados, then projects each record.
 * SalvarListaTributacoesEstaduais adds the objects through the write repository and then records,
 * in InformacaoSalva, each object's Id against its Persistent identifier.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Projections.TributacoesEstaduais;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;

namespace TalriBex.Framework.Services
{
    public class MontarTributacaoEstadualService : IMontarTributacaoEstadualService
    {
        /// <summary>
        /// The app service supplies the conversion records, the person and fiscal-operation read
        /// repositories are used only by InicializarDados, and the write repository is used only by
        /// SalvarListaTributacoesEstaduais.
        /// </summary>
        private readonly ITributacaoEstadualAppService _tributacaoEstadualAppService;
        private readonly IRepositoryPafWrite<TributacaoEstadual> _tributacaoEstadualRepositoryWrite;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;


        public MontarTributacaoEstadualService(ITributacaoEstadualAppService tributacaoEstadualAppService,
            IRepositoryPafWrite<TributacaoEstadual> tributacaoEstadualRepositoryWrite,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _tributacaoEstadualAppService = tributacaoEstadualAppService;
            _tributacaoEstadualRepositoryWrite = tributacaoEstadualRepositoryWrite;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        /// <summary>
        /// Gives the person and fiscal-operation read repositories to InformacaoPadrao, then runs
        /// its company, fiscal-operation and UF loads in chain order; it is called on every
        /// MontarListaTributacoesEstaduais call, before any record is projected.
        /// </summary>
        private void InicializarDados()
        {
            InformacaoPadrao.Init()
                .SetarRepository(_pessoaRepositoryRead, _operacaoFiscalRepositoryRead)
                .CarregarEmpresas()
                .CarregarOperacoesFiscais()
                .CarregarUfs();
        }

        private TributacaoEstadual RetornaObjetoTributacaoEstadual(TributacaoEstadualConversao tributacaoEstadualConversao)
        {
            return TributacaoEstadualProjection.RetornaObjetoTributacaoEstadual(tributacaoEstadualConversao);
        }

        public async Task<IEnumerable<Persistent<TributacaoEstadual>>> MontarListaTributacoesEstaduais()
        {
            InicializarDados();

            var tributacoesEstaduais = await _tributacaoEstadualAppService.ObterListaDeTributacoesEstaduais();

            var tributacoesEstaduaisDomain = Enumerable.Empty<Persistent<TributacaoEstadual>>();
            // The projection runs on a started task and stores its result in the captured local.
            // ToList forces every conversion inside that task, since a bare Select would defer the
            // work until the caller enumerated it. The Empty value is only a placeholder that this
            // assignment replaces once the awaited task finishes.
            await Task.Factory.StartNew(() => tributacoesEstaduaisDomain =
                tributacoesEstaduais.Select((tributacaoEstadualConversao) => new Persistent<TributacaoEstadual>(
                         tributacaoEstadualConversao.Id,
                         RetornaObjetoTributacaoEstadual(tributacaoEstadualConversao))).ToList());


            return tributacoesEstaduaisDomain;
        }

        public async Task SalvarListaTributacoesEstaduais(IEnumerable<Persistent<TributacaoEstadual>> tributacoesEstaduais)
        {
            // An empty input returns without touching the repository or InformacaoSalva. The
            // sequence is enumerated here and twice more below, so a lazy sequence would be
            // evaluated each time; the list from MontarListaTributacoesEstaduais is already
            // materialized.
            if (!tributacoesEstaduais.Any())
                return;

            await _tributacaoEstadualRepositoryWrite.AddAsync(tributacoesEstaduais.Select(t => t.Obj));

            // Runs only after AddAsync completes, so a write that throws leaves no entries; each
            // entry pairs the object's Id as a string with the Persistent's Identificador.
            InformacaoSalva.Init().CarregarTributacaoEstadual(
                    tributacoesEstaduais.Select(persistent =>
                            new TributacaoEstadualDb(persistent.Obj.Id.ToString(),
                            persistent.Identificador))
                            .ToList());
        }
    }
}
