/*
 * Declares a WCF service contract over ICrudMovimentacaoService<MovimentacaoDto> with one extra
 * operation that turns a sequence of string and decimal pairs into a CustosDto.
 */
using System.Collections.Generic;
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [NoProtected]
    public interface IOrcamentoModuleService : ICrudMovimentacaoService<MovimentacaoDto>
    {
        /// <summary>
        /// The pairs are sent as a sequence rather than a dictionary, so the same key can appear
        /// more than once. How repeated keys are combined is left to the implementation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        CustosDto ObterCustos(IEnumerable<KeyValuePair<string, decimal>> itens);
    }
}
