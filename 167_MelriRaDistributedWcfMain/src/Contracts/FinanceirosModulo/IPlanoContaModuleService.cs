/*
 * Contract for PlanoContaDto that combines IResultado, IAdicionar, IAtualizar and IPorCodigoUnico,
 * each closed over that DTO. Its own operation, ObterPlanosConta, takes no filter and returns a
 * sequence of PlanoContaDto.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [Protected]
    [ServiceContract]
    public interface IPlanoContaModuleService : IResultado<PlanoContaDto>,
                                                IAdicionar<PlanoContaDto>,
                                                IAtualizar<PlanoContaDto>,
                                                IPorCodigoUnico<PlanoContaDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<PlanoContaDto> ObterPlanosConta();
    }
}
