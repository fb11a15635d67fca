/*
 * Declares a WCF service contract with one Task-returning query over a DateTime range, declaring
 * ApplicationServiceError as its typed fault.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [Protected]
    public interface IManifestoEletronicoDocumentoFiscalRelatorioModuleService
    {
        /// <summary>
        /// The whole result list comes back in one reply message, so its size is bounded by the
        /// binding's maximum received message size.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ManifestoEletronicoDocumentoFiscalRelatorioDto>> ObterManifestosEletronicosDocumentoFiscalPorPeriodo(System.DateTime dataInicial, System.DateTime dataFinal, string documentoCondutor, CodigoDescricaoDto situacao, bool consolidado);
    }
}
