/*
 * Declares a WCF service contract that finds objects by inclusion-date range, flags a chosen set
 * of them by reference string, and saves and lists file-history DTOs.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IGestaoPainelContabilModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ObjetoZenrizoContabilDto>> PesquisarPorDataInclusao(DateTime dataInicial, DateTime dataFinal);
        /// <summary>
        /// A void operation is still request-reply, because IsOneWay is not set. The caller waits
        /// until the server finishes and can still receive the declared fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SetarNaoSincronizado(IEnumerable<string> referencias);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SalvarHistoricoArquivo(ArquivoZenrizoContabilDto arquivoZenrizoContabilDto);
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ArquivoZenrizoContabilDto>> ObterHistoricoArquivos();
    }
}
