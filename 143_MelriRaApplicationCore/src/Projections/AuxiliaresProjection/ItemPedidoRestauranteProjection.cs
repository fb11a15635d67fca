/*
 * Builds restaurant order item DTOs and attaches the production printers and the waiter that each
 * item refers to. For each item, the collection method finds the printer for ImpressoraReferencia,
 * the printer for ImpressoraProdutoReferencia and, for ItemPedidoRestaurante items, the waiter for
 * GarcomReferencia. It then passes these to the single-item method. That method fills the fields
 * shared by ItemPedidoRestauranteBase, reads the subtype-only fields through To<T>, and finishes
 * by passing the DTO and the item to a further ProjectedAsDto overload.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Grupos;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ItemPedidoRestauranteProjection
    {
        /// <summary>
        /// Either printer may be null when the collection method finds no match. A null garcom
        /// leaves both waiter fields as empty strings.
        /// </summary>
        public static ItemPedidoRestauranteDto ProjectAsDto(this ItemPedidoRestauranteBase item, Impressora ambienteProducaoCardapio, Impressora ambienteProducaoProduto, Pessoa garcom)
        {
            var dto = (ItemPedidoRestauranteDto)new ItemPedidoRestauranteDto()
            {
                Descricao = item.Descricao.ToStringEmptyWhenNull(),
                EmpresaReferencia = item.EmpresaReferencia.ToStringEmptyWhenDefault(),
                Quantidade = item.Quantidade,
                AmbienteProducaoProduto = ambienteProducaoProduto.ProjectedAsDto(),
                AmbienteProducaoCardapio = ambienteProducaoCardapio.ProjectedAsDto(),
                Codigo = item.Codigo.ToStringEmptyWhenNull(),
                DataHora = item.ObterDataHoraRecebido(),
                DataHoraToText = item.ObterDataHoraRecebido().ToString("dd/MM/yyyy HH:mm"),
                GarcomNome = garcom?.Nome ?? string.Empty,
                GarcomReferencia = garcom?.Id.ToStringEmptyWhenDefault() ?? string.Empty,
                ItemMesaContaReferencia = item.Id.ToStringEmptyWhenDefault(),
                NumeroMesa = item.To<ItemPedidoRestaurante>()?.NumeroMesa ?? 0,
                NumeroMesaConta = item.To<ItemPedidoRestaurante>()?.NumeroMesaConta ?? 0L,
                Observacoes = item.Observacoes.ToListEmptyWhenNull(),
                PessoaNome = item.To<ItemPedidoRestaurante>()?.PessoaNome.ToStringEmptyWhenNull() ?? string.Empty,
                Unidade = item.Unidade.ToStringEmptyWhenNull(),
                ValorUnitario = item.ValorUnitario,
                Situacao = item.Situacao.RetornarDescricao(),
                Cancelado = item.Cancelado,
                Adicionais = item.Adicionais.ToListEmptyWhenNull(),
                ComponentesRemovidos = item.ComponentesRemovidos.ToListEmptyWhenNull(),
                NumeroPedido = item.To<ItemPedidoRestaurantePedido>()?.NumeroPedido ?? string.Empty,
                Delivery = item.Delivery,
                Senha = item.To<ItemPedidoRestaurante>()?.Senha ?? 0,
                TituloAutoAtendimento = item.To<ItemPedidoRestaurante>()?.TituloAutoAtendimento ?? string.Empty                
            }.ProjectedAsDto(item);
            return dto;
        }

        public static IEnumerable<ItemPedidoRestauranteDto> ProjectAsCollectionDto(this IEnumerable<ItemPedidoRestauranteBase> itens
            ,IEnumerable<Impressora> ambientesProducao, IEnumerable<Pessoa> garcons = null)
        {
            // The items, printers and waiters are each listed once, because every item's lookups
            // scan the printer and waiter lists again.
            var lista = itens.ToListEmptyWhenNull();
            var listaAmbientesProducao = ambientesProducao.ToListEmptyWhenNull();
            var listaGarcom = garcons.ToListEmptyWhenNull();
            if (!lista.Any())
            {
                return Enumerable.Empty<ItemPedidoRestauranteDto>();
            }
            // FirstOrDefault returns the first match when Ids repeat, and null when no Id matches.
            // Items that are not ItemPedidoRestaurante skip the waiter lookup and get null. The
            // work grows with the number of items times the number of printers or waiters.
            return lista.Select(i => i.ProjectAsDto(listaAmbientesProducao.FirstOrDefault(x => x.Id == i.ImpressoraReferencia), listaAmbientesProducao.FirstOrDefault(x => x.Id == i.ImpressoraProdutoReferencia), i is ItemPedidoRestaurante ? listaGarcom.FirstOrDefault(x => x.Id == i.To<ItemPedidoRestaurante>().GarcomReferencia):null));
        }
    }
}
