/*
 * Declares a WCF contract, marked with ProtectedAttribute, that inherits the line-generation
 * operation closed over GeradorArquivoEfdContribuicaoDto and adds a synchronous operation
 * returning an instance of that same DTO.
 */
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface IGeradorArquivoEfdContribuicaoModuleService : IGeradorArquivoModuleService<GeradorArquivoEfdContribuicaoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        GeradorArquivoEfdContribuicaoDto ObterParametrosArquivoEfdContribuicaoDto();
    }
}
