/*
 * Fetches jornada conversion entries from the app service, converts each one to a Jornada domain
 * object and wraps it in a Persistent carrying the entry's Id. A companion method later writes
 * only the wrapped objects to the repository.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Jornadas;
using TalriBex.Framework.Projections.Jornadas;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Jornadas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using TalriBex.Framework.Models;

namespace TalriBex.Framework.Services
{
    public class MontarJornadaService : IMontarJornadaService
    {
        private readonly IJornadaAppService _jornadaAppService;
        private readonly IRepositoryBaseWrite<Jornada> _jornadaRepositoryWrite;

        public MontarJornadaService(IJornadaAppService jornadaAppService, IRepositoryBaseWrite<Jornada> jornadaRepositoryWrite)
        {
            _jornadaAppService = jornadaAppService;
            _jornadaRepositoryWrite = jornadaRepositoryWrite;
        }

        /// <summary>
        /// Maps one conversion entry to one Jornada through JornadaProjection.
        /// </summary>
        private Jornada RetornaObjetoConta(JornadaConversao jornadaConversao)
        {
            return JornadaProjection.RetornaObjetoJornada(jornadaConversao);
        }

        public async Task<IEnumerable<Persistent<Jornada>>> MontarListaJornadas()
        {
            // Waits for the full list before any conversion starts.
            var jornadas = await _jornadaAppService.ObterListaDeJornadas();
            var jornadasDomain = Enumerable.Empty<Persistent<Jornada>>();

            // ToList materializes the conversions inside the background task, and the await
            // ensures jornadasDomain holds that list before it is returned.
            await Task.Factory.StartNew(() =>
                jornadasDomain =
                    jornadas.Select(jornadaConversao =>
                        new Persistent<Jornada>(jornadaConversao.Id, RetornaObjetoConta(jornadaConversao))).ToList()
            );

            return jornadasDomain;
        }

        public async Task SalvarListaJornadas(IEnumerable<Persistent<Jornada>> jornadas)
        {
            // An empty sequence returns here without calling the repository.
            if (!jornadas.Any())
                return;

            // The wrappers' Ids are dropped, and only the Jornada objects are added.
            await _jornadaRepositoryWrite.AddAsync(jornadas.Select(j => j.Obj));
        }
    }
}
