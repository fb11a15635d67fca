/*
 * Turns a restaurant mobile order DTO into a PedidoMobile. The customer fields, Acrescimo and
 * payments come from the DTO, but the items are built from the ItemMesaConta list passed in
 * alongside it.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosMobile
{
    public static class PedidoRestauranteMobileProjection
    {
        /// <summary>
        /// Unlike the fuel-station mapping, no observation is set, and the DTO's own items are not
        /// read. The order's items depend only on itensMesaConta.
        /// </summary>
        public static PedidoMobile Morfar(this PedidoRestauranteMobileDto pedidoRestauranteMobileDto, IEnumerable<ItemMesaConta> itensMesaConta, IEnumerable<Conta> contas, Configuracao configuracao)
        {
            return PedidoMobile.Criar()
                .ComDataHora(DateTime.Now)
                .ComIdPedido(pedidoRestauranteMobileDto.Id)
                .ComClienteNome(pedidoRestauranteMobileDto.PessoaNome)
                .ComClienteDocumento(pedidoRestauranteMobileDto.PessoaDocumento)
                .ComClienteReferencia(pedidoRestauranteMobileDto.PessoaReferencia)
                .ComPagamentos(PedidoPagamentoProjection.MorfarCollection(pedidoRestauranteMobileDto.Pagamentos, contas, configuracao))
                .ComAcrescimo(pedidoRestauranteMobileDto.Acrescimo)
                .ComItens(itensMesaConta.Select(x => PedidoItemRestauranteMobile.Criar()
                                                                                                     .ComItem(x)
                                                                                                     .ComItensMesaConta(itensMesaConta)
                                                                                                     .ComAdicionais(x.Adicionais
                                                                                                                                .Select(adicional => PedidoItemRestauranteAdicionalMobile.Criar()
                                                                                                                                                                                         .ComItem(x)
                                                                                                                                                                                         .ComAdicional(adicional)).ToListEmptyWhenNull()))
                                                                                                     .ToListEmptyWhenNull());
        }
    }
}
