/*
 * Declares a WCF service contract that pairs a date-range query for objects with a void operation.
 * That operation applies a state change to the records named by a list of reference strings.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoDominio;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IGestaoSincronizacaoDominioModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ObjetoZenrizoDominioDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal);
        /// <summary>
        /// Records are identified only by reference string here, whereas the matching operation in
        /// the sibling synchronization contract takes whole DTOs.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SetarSincronizarConsultarNovamente(IEnumerable<string> referencias);
    }
}
