/*
 * Flattens an iFood order address into the local address DTO field by field: street, number,
 * complement, reference, neighbourhood, postal code, city, state, country and formatted address.
 * Each value passes through ToStringEmptyWhenNull, so missing parts appear as empty strings. The
 * delivery projection calls this method to fill its Endereco.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosIfood
{
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Orders;

    public static class PedidoIfoodEnderecoProjection
    {
        public static PedidoIfoodEnderecoDto ProjectedAsDto(this Address address)
        {
            // A null address returns the DtoNull instance instead of a null reference.
            return !address.IsNull() ? new PedidoIfoodEnderecoDto
            {
                Logradouro = address.streetName.ToStringEmptyWhenNull(),
                Numero = address.streetNumber.ToStringEmptyWhenNull(),
                Complemento = address.complement.ToStringEmptyWhenNull(),
                Referencia = address.reference.ToStringEmptyWhenNull(),
                Bairro = address.neighborhood.ToStringEmptyWhenNull(),
                Cep = address.postalCode.ToStringEmptyWhenNull(),
                Municipio = address.city.ToStringEmptyWhenNull(),
                Uf = address.state.ToStringEmptyWhenNull(),
                Pais = address.country.ToStringEmptyWhenNull(),
                EnderecoFormatado = address.formattedAddress.ToStringEmptyWhenNull()
            } : new PedidoIfoodEnderecoDtoNull();
        }
    }
}
