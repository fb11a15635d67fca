/*
 * Declares a standalone WCF service contract, not derived from the CRUD contracts, with three
 * Task-based operations. One takes a PedidoEcommerce and returns a PedidoEcommerceDto, one takes
 * that DTO and returns a RetornoMovimentacaoDto, and one returns XML text for an order number.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes.Ecommerce;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [NoProtected]
    public interface IPedidoEcommerceModuleService
    {
        /// <summary>
        /// PedidoEcommerce comes from the infrastructure layer rather than the DTO namespaces, so
        /// it must be serializable by WCF for this operation to be callable.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PedidoEcommerceDto> ObterDto(PedidoEcommerce pedido);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<RetornoMovimentacaoDto> CriarMovimentacaoDto(PedidoEcommerceDto pedidoEcommerceDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> ObterXmlNFe(string numeroPedido);
    }
}
