/*
 * Declares a WCF service contract with three operations. One finds records by inclusion-date
 * range. The other two each act on a single record chosen by a reference string: one also takes a
 * free-text motivo and the other a request DTO. All three return tasks, so the server may finish
 * them asynchronously, and each declares ApplicationServiceError as its typed fault.
 */
using MelriRa.Application.Main.Dto.Auxiliares.GestaoCodigoIdentificadorOperacaoTransporte;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IGestaoCodigoIdentificadorOperacaoTransporteModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<CodigoIdentificadorOperacaoTransporteDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal);
        /// <summary>
        /// Cancelar and Encerrar use the same reference-string key, and both return their response
        /// wrapped in Result&lt;&gt; in addition to the declared fault path.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<Result<PefCancelamentoResponseDto>> Cancelar(string codigoIdentificadorOperacaoTransporteReferencia,
            string motivo);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<Result<PefEncerramentoResponseDto>> Encerrar(string codigoIdentificadorOperacaoTransporteReferencia,
            PefEncerramentoRequestDto dto);
    }
}
