/*
 * Declares the generic WCF contract that the Sintegra, SPED Fiscal, EFD Contribuicao and
 * accounting file contracts inherit, each closing TDto over its own parameter DTO. TDto is marked
 * contravariant because it appears only as input.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface IGeradorArquivoModuleService<in TDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivoAsync(TDto parametrosGeracaoArquivo);
    }
}
