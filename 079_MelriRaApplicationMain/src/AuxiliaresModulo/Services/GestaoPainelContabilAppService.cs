/*
 * Serves the accounting panel of the caller's company: it lists sync objects in a date range,
 * sends chosen objects back to "not synchronized", records which files were generated and lists
 * that file history. Both listing methods filter by the company id in usuarioIdentity, await the
 * repository query, sort newest-first by Data in memory and project the result to DTOs. The two
 * writes change stored entities through the write repositories. No state is kept besides the four
 * injected repositories, and no order of calls is required.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.AppService;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.GestaoPainelContabil;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.ZenrizoContabil;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    [LogError]
    [LogDebug]
    public class GestaoPainelContabilAppService : IGestaoPainelContabilAppService
    {
        /// <summary>
        /// Read and write repositories are injected separately for each entity type, so lookups and
        /// updates of the same entity go through different instances.
        /// </summary>
        private readonly IRepositoryRead<ObjetoZenrizoContabil> _objetoZenrizoContabilRepositoryRead;
        private readonly IRepositoryWrite<ObjetoZenrizoContabil> _objetoZenrizoContabilRepositoryWrite;
        private readonly IRepositoryRead<ArquivoZenrizoContabil> _arquivoZenrizoContabilRepositoryRead;
        private readonly IRepositoryWrite<ArquivoZenrizoContabil> _arquivoZenrizoContabilRepositoryWrite;

        public GestaoPainelContabilAppService(IRepositoryRead<ObjetoZenrizoContabil> objetoZenrizoContabilRepositoryRead,
            IRepositoryWrite<ObjetoZenrizoContabil> objetoZenrizoContabilRepositoryWrite,
            IRepositoryRead<ArquivoZenrizoContabil> arquivoZenrizoContabilRepositoryRead,
            IRepositoryWrite<ArquivoZenrizoContabil> arquivoZenrizoContabilRepositoryWrite)
        {
            _objetoZenrizoContabilRepositoryRead = objetoZenrizoContabilRepositoryRead;
            _objetoZenrizoContabilRepositoryWrite = objetoZenrizoContabilRepositoryWrite;
            _arquivoZenrizoContabilRepositoryRead = arquivoZenrizoContabilRepositoryRead;
            _arquivoZenrizoContabilRepositoryWrite = arquivoZenrizoContabilRepositoryWrite;
        }

        [LogTime]
        public async Task<IEnumerable<ObjetoZenrizoContabilDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // The company specification is wrapped by the inclusion-date specification, so one
            // query applies both filters before OrderByDescending runs on the awaited result.
            return GestaoPainelContabilProjection.ProjectedAsCollectionDto((await _objetoZenrizoContabilRepositoryRead.FindAsync(
                ObjetoZenrizoContabilSpecifications.PorDataInclusao(EntityBaseEmpresaSpecification<ObjetoZenrizoContabil>.PorEmpresa(usuarioIdentity.IdEmpresa),
                dataInicial, dataFinal))).OrderByDescending(x => x.Data));
        }

        public void SetarNaoSincronizado(IEnumerable<string> referencias)
        {
            // Each reference string is parsed into an id, and the whole list feeds a single "in"
            // query on Referencia instead of one lookup per reference.
            var listaObjetoIdentity = referencias.Select(x => HelperObjectId.TryParseReferencia(x)).ToListEmptyWhenNull();
            var objetos = _objetoZenrizoContabilRepositoryRead.GetIn(x => x.Referencia, listaObjetoIdentity);

            // Leaves early when no stored object matched, so Update is not called with an empty
            // sequence.
            if (!objetos.Any())
                return;

            // SetarNaoSincronizado runs inside a deferred Select, so each entity is changed only
            // when Update enumerates the sequence.
            _objetoZenrizoContabilRepositoryWrite.Update(objetos.Select(x => x.SetarNaoSincronizado()));
        }

        public Task SalvarHistoricoArquivo(ArquivoZenrizoContabilDto arquivoZenrizoContabilDto, IUsuarioIdentity usuarioIdentity)
        {
            // The insert runs inside a started task, so the returned Task finishes when Add
            // returns and carries any exception thrown while building or adding.
            return Task.Factory.StartNew(() =>
            {
                // The company reference comes from the logged-in identity, not from the DTO, and
                // the DTO supplies only date, file name, user name and type.
                _arquivoZenrizoContabilRepositoryWrite.Add(FluentFactory<ArquivosSincronizacaoZenrizoContabilFactory>.Init()
                    .SetarEmpresaReferencia(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa))
                    .SetarData(arquivoZenrizoContabilDto.Data)
                    .SetarNomeArquivo(arquivoZenrizoContabilDto.NomeArquivo)
                    .SetarNomeUsuario(arquivoZenrizoContabilDto.NomeUsuario)
                    .SetarTipo(arquivoZenrizoContabilDto.Tipo)
                    .Criar());
            });
        }

        public async Task<IEnumerable<ArquivoZenrizoContabilDto>> ObterHistoricoArquivos(IUsuarioIdentity usuarioIdentity)
        {
            // Lists only files of the caller's company, newest first, using the same
            // sort-then-project pattern as PesquisarPorDataInclusao.
            return GestaoPainelContabilProjection.ProjectedAsCollectionDto((await _arquivoZenrizoContabilRepositoryRead.FindAsync(EntityBaseEmpresaSpecification<ArquivoZenrizoContabil>.PorEmpresa(usuarioIdentity.IdEmpresa)))
                    .OrderByDescending(x => x.Data));
        }
    }
}
