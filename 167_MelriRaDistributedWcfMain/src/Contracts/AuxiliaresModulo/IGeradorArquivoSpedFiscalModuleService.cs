/*
 * Declares a WCF contract, marked with ProtectedAttribute, that inherits line generation closed
 * over GeradorArquivoSpedFiscalDto and adds a synchronous operation returning that same DTO type.
 */
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface IGeradorArquivoSpedFiscalModuleService : IGeradorArquivoModuleService<GeradorArquivoSpedFiscalDto>
    {       
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        GeradorArquivoSpedFiscalDto ObterParametrosArquivoSpedFiscalDto();
    }
}
