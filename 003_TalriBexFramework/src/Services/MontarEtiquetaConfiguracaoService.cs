/*
 * Builds domain EtiquetaConfiguracao objects from the label configuration records supplied by the
 * application service, and stores such objects. MontarListaEtiquetas converts each record through
 * EtiquetaConfiguracaoProjection and wraps the result in a Persistent that keeps the record's Id.
 * SalvarListaEtiquetas takes a wrapped list, drops the wrappers and hands the bare objects to the
 * base write repository in a single AddAsync call. The Ids carried by the wrappers are not used
 * when saving.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Etiquetas;
using TalriBex.Framework.Projections.Etiquetas;
using TalriBex.Framework.Projections.FarmaciasPopulares;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FarmaciasPopulares;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarEtiquetaConfiguracaoService : IMontarEtiquetaConfiguracaoService
    {
        private readonly IEtiquetaConfiguracaoAppService _etiquetaConfiguracaoAppService;
        private readonly IRepositoryBaseWrite<EtiquetaConfiguracao> _etiquetaConfiguracaRepositoryBaseWrite;

        public MontarEtiquetaConfiguracaoService(IEtiquetaConfiguracaoAppService etiquetaConfiguracaoAppService,
            IRepositoryBaseWrite<EtiquetaConfiguracao> etiquetaConfiguracaRepositoryBaseWrite)
        {
            _etiquetaConfiguracaoAppService = etiquetaConfiguracaoAppService;
            _etiquetaConfiguracaRepositoryBaseWrite = etiquetaConfiguracaRepositoryBaseWrite;
        }

        private EtiquetaConfiguracao RetornaObjetoEtiqueta(EtiquetaConfiguracaoConversao etiquetaConfiguracaoConversao)
        {
            return EtiquetaConfiguracaoProjection.RetornaObjetoEtiquetaConfiguracao(etiquetaConfiguracaoConversao);
        }

        public async Task<IEnumerable<Persistent<EtiquetaConfiguracao>>> MontarListaEtiquetas()
        {
            var etiquetas = await _etiquetaConfiguracaoAppService.ObterListaDeEtiquetas();

            var etiquetasDomain = Enumerable.Empty<Persistent<EtiquetaConfiguracao>>();

            // The projection runs on a separate task. ToList inside the lambda forces every
            // conversion to finish before the await returns, so the caller gets a materialised
            // list.
            await Task.Factory.StartNew(() =>
            {
                etiquetasDomain = etiquetas.Select(etiquetaConfiguracaoConversao => new Persistent<EtiquetaConfiguracao>(etiquetaConfiguracaoConversao.Id, 
                    RetornaObjetoEtiqueta(etiquetaConfiguracaoConversao))).ToList();
            });

            return etiquetasDomain;
        }

        public async Task SalvarListaEtiquetas(IEnumerable<Persistent<EtiquetaConfiguracao>> etiquetas)
        {
            // An empty list skips the repository call. Any is evaluated once here, and the Select
            // below enumerates the input again.
            if (!etiquetas.Any()) return;

            // Only the Obj of each wrapper is passed on. The repository receives a lazy
            // projection, not a list.
            await _etiquetaConfiguracaRepositoryBaseWrite.AddAsync(etiquetas.Select(f => f.Obj));
        }
    }
}
