/*
 * Converts the records returned by the IPI taxation app service into TributacaoIPI objects wrapped
 * in Persistent, and saves such a list. Unlike the state and federal builders, it runs no
 * InformacaoPadrao setup before projecting. Saving adds the objects through the write repository,
 * then registers each object's Id with its Persistent identifier in InformacaoSalva.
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
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace TalriBex.Framework.Services
{
    public class MontarTributacaoIpiService : IMontarTributacaoIpiService
    {
        private readonly ITributacaoIpiAppService _tributacaoIpiAppService;
        private readonly IRepositoryWrite<TributacaoIPI> _tributacaoIpiRepositoryWrite;

        public MontarTributacaoIpiService(ITributacaoIpiAppService tributacaoIpiAppService,
            IRepositoryWrite<TributacaoIPI> tributacaoIpiRepositoryWrite)
        {
            _tributacaoIpiAppService = tributacaoIpiAppService;
            _tributacaoIpiRepositoryWrite = tributacaoIpiRepositoryWrite;
        }

        private TributacaoIPI RetornaObjetoTributacaoIpi(TributacaoIpiConversao tributacaoIpiConversao)
        {
            return TributacaoIpiProjection.RetornaObjetoTributacaoIpi(tributacaoIpiConversao);
        }

        public async Task<IEnumerable<Persistent<TributacaoIPI>>> MontarListaTributacoesIpi()
        {
            var tributacoesIpi = await _tributacaoIpiAppService.ObterListaDeTributacoesIpi();

            var tributacoesIpiDomain = Enumerable.Empty<Persistent<TributacaoIPI>>();
            // ToList forces the conversion inside the started task, and the task is awaited, so
            // the returned list is complete and no projection is left pending for the caller.
            await Task.Factory.StartNew(
                () => tributacoesIpiDomain = tributacoesIpi.Select(
                    (tributacaoIpiConversao) => new Persistent<TributacaoIPI>(tributacaoIpiConversao.Id,
                        RetornaObjetoTributacaoIpi(tributacaoIpiConversao))).ToList());

            return tributacoesIpiDomain;
        }

        public async Task SalvarListaTributacoesIpi(IEnumerable<Persistent<TributacaoIPI>> tributacoesIpi)
        {
            // Returns early for an empty sequence, so nothing is written or registered.
            if (!tributacoesIpi.Any())
                return;

            await _tributacaoIpiRepositoryWrite.AddAsync(tributacoesIpi.Select(t => t.Obj));

            // The anonymous object only pairs each Persistent with its Obj. The entry built from
            // it carries the object's Id as a string and the Persistent's Identificador, and it is
            // added after the awaited write.
            InformacaoSalva.Init()
                .CarregarTributacaoIpi(tributacoesIpi.Select(persient => new { persient, tributacaoIpi = persient.Obj })
                .Select(b => new TributacaoIpiDb(b.tributacaoIpi.Id.ToString(), b.persient.Identificador)).ToList());
        }
    }
}
