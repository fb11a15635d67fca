/*
 * Fetches ReceitaConversao records from the app service and projects each into a Receita domain
 * object. Each object is paired with its source Id in Persistent. Such lists are saved through a
 * base write repository. Unlike the profession and promotion services, it neither reads nor writes
 * InformacaoSalva or InformacaoPadrao.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Snpgcs;
using TalriBex.Framework.Projections.Sngpcs;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Infrastructure.Data.Core.Interfaces;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarReceitaService : IMontarReceitaService
    {
        private readonly IReceitaAppService _receitaAppService;
        private readonly IRepositoryBaseWrite<Receita> _receitaRepositoryWrite;

        public MontarReceitaService(IReceitaAppService receitaAppService,
                                    IRepositoryBaseWrite<Receita> receitaRepositoryWrite)
        {
            _receitaAppService = receitaAppService;
            _receitaRepositoryWrite = receitaRepositoryWrite;
        }

        /// <summary>
        /// Thin wrapper that lets the Select call ReceitaProjection once per record.
        /// </summary>
        private  Receita RetornaObjetoReceita(ReceitaConversao receitaConversao)
        {
            var receita = ReceitaProjection.RetornaObjetoReceita(receitaConversao);

            return receita;
        }

        public async Task<IEnumerable<Persistent<Receita>>> MontarListaReceitas()
        {
            var receitas = await _receitaAppService.ObterListaDeReceitas();
            var receitasDomain = Enumerable.Empty<Persistent<Receita>>();

            // The projection runs inside the started task, and ToList materializes it there. The
            // awaited result is therefore already converted.
            await Task.Factory.StartNew(() =>
            {
                receitasDomain = receitas.Select(p => new Persistent<Receita>(p.Id,
                                                                              RetornaObjetoReceita(p))).ToList();
            });

            return receitasDomain;
        }

        public async Task SalvarListaReceitas(IEnumerable<Persistent<Receita>> receitas)
        {
            // Empty input skips the write entirely.
            if (!receitas.Any()) return;

            // The objects are materialized into a list before AddAsync receives them, unlike the
            // deferred Select passed in the sibling services.
            await _receitaRepositoryWrite.AddAsync(receitas.Select(c => c.Obj).ToList());
        }
    }
}
