/*
 * Turns the inutilização records returned by the app service into domain Inutilizacao objects and
 * saves them through the write repository. Each object is wrapped in a Persistent together with
 * its source Id. MontarListaInutilizacoes reads the list and projects it on a separate task, and
 * SalvarListaInutilizacoes takes such a list back and adds only the wrapped objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.Framework.Projections.Movimentacoes;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace TalriBex.Framework.Services
{
    public class MontarInutilizacaoService : IMontarInutilizacaoService
    {
        private readonly IInutilizacaoAppService _inutilizacaoAppService;
        private readonly IRepositoryWrite<Inutilizacao> _inutilizacaoRepositoryWrite;

        public MontarInutilizacaoService(IInutilizacaoAppService inutilizacaoAppService
                                            , IRepositoryWrite<Inutilizacao> inutilizacaoRepositoryWrite)
        {
            _inutilizacaoAppService = inutilizacaoAppService;
            _inutilizacaoRepositoryWrite = inutilizacaoRepositoryWrite;
        }

        /// <summary>
        /// All field mapping is delegated to InutilizacaoProjection, and this class adds none of
        /// its own.
        /// </summary>
        private Inutilizacao RetornaObjetoInutilizacao(InutilizacaoConversao inutilizacaoConversao)
            => InutilizacaoProjection.RetornaObjetoInutilizacao(inutilizacaoConversao);

        public async Task<IEnumerable<Persistent<Inutilizacao>>> MontarListaInutilizacoes()
        {
            var inutilizacoes = await _inutilizacaoAppService.ObterListaDeInutilizacoes();
            IEnumerable<Persistent<Inutilizacao>> inutilizacoesDomain = Enumerable.Empty<Persistent<Inutilizacao>>();

            // The captured local is overwritten inside the task and read only after the await, so
            // the empty default is just a placeholder.
            await Task.Factory.StartNew(() =>
            {
                // ToList forces the Select to run here on the task; without it the projection
                // would be deferred until the caller enumerates the result.
                inutilizacoesDomain = inutilizacoes.Select(Persistir).ToList();
            });

            return inutilizacoesDomain;
        }

        public async Task SalvarListaInutilizacoes(IEnumerable<Persistent<Inutilizacao>> inutilizacoes)
        {
            // An empty sequence returns without calling the repository, so no empty AddAsync is
            // issued.
            if (!inutilizacoes.Any())
                return;

            // Only Obj reaches the repository, and the Persistent Id stays with the caller.
            await _inutilizacaoRepositoryWrite.AddAsync(inutilizacoes.Select(p => p.Obj).ToList());
        }

        private Persistent<Inutilizacao> Persistir(InutilizacaoConversao inutilizacaoConversao)
            => new Persistent<Inutilizacao>(inutilizacaoConversao.Id, RetornaObjetoInutilizacao(inutilizacaoConversao));
    }
}
