/*
 * Declares a WCF service contract with a two-step shape: query objects by inclusion-date range,
 * then send chosen ones back for a state change.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoFNRH;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IGestaoSincronizacaoFNRHModuleService
    {
    
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ObjetoZenrizoFNRHDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal);
        /// <summary>
        /// Takes the full DTOs returned by PesquisarPorDataInclusao rather than reference strings.
        /// Every field the server relies on must therefore survive a round trip through the data
        /// contract serializer.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SetarSincronizarConsultarNovamente(IEnumerable<ObjetoZenrizoFNRHDto> referencias);
    }
}
