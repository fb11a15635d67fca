/*
 * Declares the restaurant order-item contract, keyed by company and production environment. It
 * offers a plain query and an ApiData-wrapped query, plus two AlterarSituacao overloads that apply
 * a SituacaoItemPedidoRestaurante. One overload takes the items as a JSON string and returns
 * ApiData<bool>; the other takes DTOs and returns items.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IPedidoRestauranteAppService
    {
        Task<IEnumerable<ItemPedidoRestauranteDto>> ObterPedidos(string idEmpresa, string ambienteProducaoReferencia);
        Task<ApiData<IEnumerable<ItemPedidoRestauranteDto>>> ObterPedidosApi(string idEmpresa, string ambienteProducaoReferencia);
        Task<ApiData<bool>> AlterarSituacao(string idEmpresa, string nomeUsuario, string itensJson, SituacaoItemPedidoRestaurante situacao);
        Task<IEnumerable<ItemPedidoRestauranteDto>> AlterarSituacao(string idEmpresa, string nomeUsuario, IEnumerable<ItemPedidoRestauranteDto> itens, SituacaoItemPedidoRestaurante situacao);
    }
}
