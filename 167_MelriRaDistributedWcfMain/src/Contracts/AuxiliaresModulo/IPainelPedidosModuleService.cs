/*
 * Declares the service contract for an order panel: listing production environments, returned as
 * ImpressoraDto rows, listing restaurant order items for one environment reference, and changing
 * the status of a batch of items. All three operations are asynchronous.
 */
#region Usings

using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;

#endregion Usings

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ServiceContract]
    [ProtectedAttribute]
    public interface IPainelPedidosModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ImpressoraDto>> ObterAmbientesProducao();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemPedidoRestauranteDto>> Obter(string ambienteProducaoReferenca);

        /// <summary>
        /// Takes the whole batch plus one target status and returns a collection of items, so the
        /// caller receives items back in the same call.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemPedidoRestauranteDto>> AlterarSituacao(IEnumerable<ItemPedidoRestauranteDto> itens, SituacaoItemPedidoRestaurante situacao);
    }
}
