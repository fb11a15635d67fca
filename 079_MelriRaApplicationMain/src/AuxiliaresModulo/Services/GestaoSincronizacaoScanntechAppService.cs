/*
 * Manages the resend state of objects in the sync collection: two queries return DTOs for the
 * caller's company, sorted newest-first by Data, and two setters change their sync flags.
 * SetarNaoSincronizado reloads each given object by its Id, marks it not synchronized and clears
 * its error message, and writes an operator log line only for items that carry a Referencia.
 * SetarSincronizado marks every not-synchronized object of the company as synchronized in one
 * batch update and then logs the request. Besides the injected read and write repositories, the
 * class uses only the static ScanntechLog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.AppService;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.GestaoSincronizacaoScanntech;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.Scanntech;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    [LogError]
    [LogDebug]
    public class GestaoSincronizacaoScanntechAppService : IGestaoSincronizacaoScanntechAppService
    {
        private readonly IRepositoryRead<ObjetoScanntechBase> _objetoSincronizacaoScanntechRepositoryRead;
        private readonly IRepositoryWrite<ObjetoScanntechBase> _objetoSincronizacaoScanntechRepositoryWrite;

        public GestaoSincronizacaoScanntechAppService(IRepositoryRead<ObjetoScanntechBase> objetoSincronizacaoScanntechRepositoryRead,
            IRepositoryWrite<ObjetoScanntechBase> objetoSincronizacaoScanntechRepositoryWrite)
        {
            _objetoSincronizacaoScanntechRepositoryRead = objetoSincronizacaoScanntechRepositoryRead;
            _objetoSincronizacaoScanntechRepositoryWrite = objetoSincronizacaoScanntechRepositoryWrite;
        }

        [LogTime]
        public async Task<IEnumerable<ObjetoSincronizacaoScanntechDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            return GestaoSincronizacaoScanntechProjection.ProjectedAsCollectionDto((await _objetoSincronizacaoScanntechRepositoryRead.FindAsync(
                ObjetoScanntechSpecifications.PorDataInclusao(EntityBaseEmpresaSpecification<ObjetoScanntechBase>.PorEmpresa(usuarioIdentity.IdEmpresa),
                dataInicial, dataFinal))).OrderByDescending(x => x.Data));
        }

        public void SetarNaoSincronizado(IEnumerable<ObjetoSincronizacaoScanntechDto> objetos, IUsuarioIdentity usuarioIdentity)
        {
            // Items are split by whether Referencia is filled: items with a reference are logged
            // and reset, and items without one are only reset. Both groups are still looked up by
            // Id.
            var objetosScanntechDto = objetos.Where(x => !string.IsNullOrEmpty(x.Referencia));

            if (objetosScanntechDto.IsNotNull() && objetosScanntechDto.Any())
            {
                foreach (var objetoSincScanntechDto in objetosScanntechDto)
                {
                    // The log line names the operator, the movement number and the PDV number. For
                    // example, with operator "Ana", movement 15 and PDV 3 it reads "Operador: Ana
                    // solicitou reenvio da movimentação: 15 PDV: 3".
                    ScanntechLog.CriarLog($"Operador: {usuarioIdentity.NomeUsuario} solicitou reenvio da movimentação: " +
                                                    $"{objetoSincScanntechDto.Numero} PDV: {objetoSincScanntechDto.NumeroPdv}", false);

                    // Each object is read and updated separately, so n items cost n reads and n
                    // writes. The setters return the entity, which lets the calls chain straight
                    // into Update with the error message reset to an empty string.
                    var objetoScanntech = _objetoSincronizacaoScanntechRepositoryRead.GetById(HelperObjectId.TryParseReferencia(objetoSincScanntechDto.Id));
                    _objetoSincronizacaoScanntechRepositoryWrite.Update(objetoScanntech.SetarNaoSincronizado().SetarMensagemErro(string.Empty));
                }
            }

            // This enumerates objetos a second time, so a deferred input sequence is evaluated
            // again here.
            var objetosSemReferenciaDto = objetos.Where(x => string.IsNullOrEmpty(x.Referencia));

            if (objetosSemReferenciaDto.IsNotNull() && objetosSemReferenciaDto.Any())
            {
                foreach (var objetoSemReferenciaDto in objetosSemReferenciaDto)
                {
                    var objetoScanntech = _objetoSincronizacaoScanntechRepositoryRead.GetById(HelperObjectId.TryParseReferencia(objetoSemReferenciaDto.Id));
                    _objetoSincronizacaoScanntechRepositoryWrite.Update(objetoScanntech.SetarNaoSincronizado().SetarMensagemErro(string.Empty));
                }
            }
        }

        public void SetarSincronizado(IUsuarioIdentity usuarioIdentity)
        {
            // The not-synchronized filter is combined with the company id parsed from the
            // identity, so only this company's pending objects are loaded.
            var objetos = _objetoSincronizacaoScanntechRepositoryRead.Find(ObjetoScanntechSpecifications.PorEmpresa(ObjetoScanntechSpecifications.PorNaoSincronizado(),
                HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)))
                .ToListEmptyWhenNull();

            foreach (var objeto in objetos)
            {
                objeto.SetarSincronizado();
            }

            // All loaded objects are passed in one Update call, even when none were found.
            _objetoSincronizacaoScanntechRepositoryWrite.Update(objetos);

            // The log is written only after the update returns, so no log line appears if Update
            // throws.
            ScanntechLog.CriarLog($"--- SOLICITAÇÃO DE ALTERAR SITUAÇÃO DE TODOS OS REGISTROS PARA SINCRONIZADO. Usuário {usuarioIdentity.NomeUsuario} ---", false);
        }

        [LogTime]
        public async Task<IEnumerable<ObjetoSincronizacaoScanntechDto>> PesquisarPorReferencias(IEnumerable<string> referencias, IUsuarioIdentity usuarioIdentity)
        {
            // The parsed references are combined with the company filter, so a reference that
            // belongs to another company yields no result.
            return GestaoSincronizacaoScanntechProjection.ProjectedAsCollectionDto((await _objetoSincronizacaoScanntechRepositoryRead.FindAsync(
                ObjetoScanntechSpecifications.PorReferencias(EntityBaseEmpresaSpecification<ObjetoScanntechBase>.PorEmpresa(usuarioIdentity.IdEmpresa),
                referencias.Select(x => HelperObjectId.TryParseReferencia(x))))).OrderByDescending(x => x.Data));
        }
    }
}
