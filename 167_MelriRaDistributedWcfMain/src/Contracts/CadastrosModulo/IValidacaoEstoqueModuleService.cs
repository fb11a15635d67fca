/*
 * Declares a WCF contract with one void call that checks stock balance quantities for the items
 * passed in. A problem can reach the client only as an ApplicationServiceError fault.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [NoProtected]
    public interface IValidacaoEstoqueModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void ValidarQuantidadeSaldoEstoqueNfe(IEnumerable<ItemDto> itens);
    }
}
