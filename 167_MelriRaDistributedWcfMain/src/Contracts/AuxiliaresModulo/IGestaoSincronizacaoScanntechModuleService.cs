/*
 * Declares a WCF service contract that finds objects either by inclusion-date range or by a list
 * of reference strings, then changes their synchronization flag. One flag operation acts on the
 * objects passed in; the other takes no arguments, so the server alone decides which records it
 * touches. Both flag operations are void but request-reply, so callers still wait and can receive
 * faults.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IGestaoSincronizacaoScanntechModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ObjetoSincronizacaoScanntechDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SetarNaoSincronizado(IEnumerable<ObjetoSincronizacaoScanntechDto> objetos);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SetarSincronizado();
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ObjetoSincronizacaoScanntechDto>> PesquisarPorReferencias(IEnumerable<string> referencias);
    }
}
