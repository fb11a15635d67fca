/*
 * Builds TributacaoFederalPersistencia objects, each wrapped in a Persistent, from the records
 * returned by the federal taxation app service, and saves such a list. Before projecting,
 * InicializarDados points InformacaoPadrao at the IPI and PIS/COFINS read repositories and runs
 * their loads. Saving writes the objects through the write repository, then records in
 * InformacaoSalva each object's Id against its Persistent identifier. The two read repositories
 * are used only for that initialization.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.Framework.Projections.TributacoesFederais;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace TalriBex.Framework.Services
{
    public class MontarTributacaoFederalService : IMontarTributacaoFederalService
    {
        private readonly ITributacaoFederalAppService _tributacaoFederalAppService;
        private readonly IRepositoryRead<TributacaoIPI> _tributacaoIpiRepositoryRead;
        private readonly IRepositoryRead<TributacaoPISCOFINS> _tributacaoPisCofinsRepositoryRead;
        private readonly IRepositoryWrite<TributacaoFederalPersistencia> _tributacaoFederalRepositoryWrite;

        public MontarTributacaoFederalService(ITributacaoFederalAppService tributacaoFederalAppService,
                IRepositoryRead<TributacaoIPI> tributacaoIpiRepositoryRead,
                IRepositoryRead<TributacaoPISCOFINS> tributacaoPisCofinsRepositoryRead,
                IRepositoryWrite<TributacaoFederalPersistencia> tributacaoFederalRepositoryWrite)
        {
            _tributacaoFederalAppService = tributacaoFederalAppService;
            _tributacaoIpiRepositoryRead = tributacaoIpiRepositoryRead;
            _tributacaoPisCofinsRepositoryRead = tributacaoPisCofinsRepositoryRead;
            _tributacaoFederalRepositoryWrite = tributacaoFederalRepositoryWrite;
        }

        private void InicializarDados()
        {
            // Called on each MontarListaTributacoesFederais call, before any conversion. The
            // PIS/COFINS repository is passed first and the IPI one second, while the loads run
            // IPI first, then PIS/COFINS.
            InformacaoPadrao.Init()
                .SetarRepository(_tributacaoPisCofinsRepositoryRead, _tributacaoIpiRepositoryRead)
                .CarregarTributacoesIpi()
                .CarregarTributacoesPisCofins();
        }

        private TributacaoFederalPersistencia RetornaObjetoTributacaoFederal(TributacaoFederalConversao tributacaoFederalConversao)
        {
            return TributacaoFederalProjection.RetornaObjetoTributacaoFederal(tributacaoFederalConversao);
        }

        public async Task<IEnumerable<Persistent<TributacaoFederalPersistencia>>> MontarListaTributacoesFederais()
        {
            InicializarDados();

            var tributacoesFederais = await _tributacaoFederalAppService.ObterListaDeTributacoesFederais();

            var tributacoesFederaisDomain = Enumerable.Empty<Persistent<TributacaoFederalPersistencia>>();

            // Select with ToList runs inside the started task, so every record is converted there.
            // For example, three records from the app service yield a three-element list, each
            // element pairing a record's Id with its projected object. The awaited task finishes
            // before the local is returned.
            await Task.Factory.StartNew(() => tributacoesFederaisDomain =
                tributacoesFederais.Select((tributacaoFederalConversao) =>
                    new Persistent<TributacaoFederalPersistencia>(
                        tributacaoFederalConversao.Id,
                        RetornaObjetoTributacaoFederal(tributacaoFederalConversao))).ToList());

            return tributacoesFederaisDomain;
        }

        public async Task SalvarListaTributacoesFederais(IEnumerable<Persistent<TributacaoFederalPersistencia>> tributacoesFederais)
        {
            // Nothing is written and no InformacaoSalva entries are made when the sequence is
            // empty. Otherwise the sequence is enumerated by Any, by the AddAsync selection and by
            // the mapping below.
            if (!tributacoesFederais.Any())
                return;

            await _tributacaoFederalRepositoryWrite.AddAsync(tributacoesFederais.Select(g => g.Obj));

            // Each mapping entry is built after the awaited write, from Obj.Id converted to a
            // string and the Persistent's Identificador.
            InformacaoSalva.Init().CarregarTributacaoFederal(tributacoesFederais.Select(persistent =>
                    new TributacaoFederalDb(persistent.Obj.Id.ToString(), persistent.Identificador))
                .ToList());
        }
    }
}
