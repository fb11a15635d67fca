/*
 * Turns a fuel-station mobile order DTO into a PedidoMobile. It copies the customer fields and
 * observation, maps each item to a fuel-station item, and hands the payments to
 * PedidoPagamentoProjection.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosMobile
{
    public static class PedidoPostoMobileProjection
    {
        /// <summary>
        /// DataHora is set to the local server time when the mapping runs, not to any time carried
        /// by the DTO.
        /// </summary>
        public static PedidoMobile Morfar(this PedidoPostoMobileDto pedidoPostoMobileDto, IEnumerable<Conta> contas, Configuracao configuracao)
        {
            return PedidoMobile.Criar()
                               .ComDataHora(DateTime.Now)
                               .ComIdPedido(pedidoPostoMobileDto.Id)
                               .ComClienteNome(pedidoPostoMobileDto.PessoaNome)
                               .ComClienteDocumento(pedidoPostoMobileDto.PessoaDocumento)
                               .ComClienteReferencia(pedidoPostoMobileDto.PessoaReferencia)
                               .ComObservacao(pedidoPostoMobileDto.Observacao)
                               .ComItens(MorfarCollection(pedidoPostoMobileDto.Itens))
                               .ComPagamentos(PedidoPagamentoProjection.MorfarCollection(pedidoPostoMobileDto.Pagamentos, contas, configuracao));
        }

        /// <summary>
        /// An empty item list gives an empty sequence. Otherwise each item is mapped once, in the
        /// order it arrives.
        /// </summary>
        private static IEnumerable<IPedidoItemMobile> MorfarCollection(this IEnumerable<PedidoPostoItemMobileDto> itens)
        {
            var itensList = itens.ToListEmptyWhenNull();

            if (itensList.Any() == false)
            {
                return Enumerable.Empty<IPedidoItemMobile>();
            }

            var itensRetorno = itensList.Select(item => item.Morfar()).ToList();

            return itensRetorno;
        }

        /// <summary>
        /// Only AbastecimentoReferencia and Total are carried over into the fuel-station item.
        /// </summary>
        private static IPedidoItemMobile Morfar(this PedidoPostoItemMobileDto item)
        {
            return PedidoItemPostoMobile.Criar().ComAbastecimentoReferencia(item.AbastecimentoReferencia).ComTotal(item.Total);
        }
    }
}
