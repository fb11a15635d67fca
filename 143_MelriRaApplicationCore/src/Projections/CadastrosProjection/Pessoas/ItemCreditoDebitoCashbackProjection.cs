/*
 * Converts cashback credit and debit items to DTOs and turns a DTO back into a manual cashback
 * credit. The DTO adds a computed day count to expiry alongside the entity's own fields. The
 * reverse direction keeps only the reference, name, value and observation.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class ItemCreditoDebitoCashbackProjection
    {
        public static ItemCreditoDebitoCashbackDto ProjectedAsDto(this ItemCreditoDebitoCashback itemCreditoDebitoCliente)
        {
            var itemCreditoDebitoClienteDto = new ItemCreditoDebitoCashbackDto
            {
                Valor = itemCreditoDebitoCliente.Valor,
                PessoaReferencia = itemCreditoDebitoCliente.PessoaReferencia.ToStringEmptyWhenDefault(),
                PessoaNome = itemCreditoDebitoCliente.PessoaNome.ToStringEmptyWhenNull(),
                Origem = itemCreditoDebitoCliente.Origem.ToStringEmptyWhenNull(),
                Observacao = itemCreditoDebitoCliente.To<IItemCreditoDebitoCashbackObservacao>()?.Observacao.ToStringEmptyWhenNull() ?? string.Empty,
                Tipo = itemCreditoDebitoCliente.Tipo.ToStringEmptyWhenNull(),
                DataValidade = itemCreditoDebitoCliente.DataValidade,
                DiasParaExpirar = itemCreditoDebitoCliente.DataValidade == null ? (int?)null : Math.Max(0, (itemCreditoDebitoCliente.DataValidade.Value.Date - DateTime.Now.Date).Days)
            };

            return (ItemCreditoDebitoCashbackDto)itemCreditoDebitoClienteDto.ProjectedAsDto(itemCreditoDebitoCliente);
        }

        public static IEnumerable<ItemCreditoDebitoCashbackDto> ProjectedAsCollection(this IEnumerable<ItemCreditoDebitoCashback> itensCreditoDebitoCliente)
        {
            var itensCreditoDebitoClienteList = itensCreditoDebitoCliente.ToListEmptyWhenNull();

            if (!itensCreditoDebitoClienteList.Any())
                return Enumerable.Empty<ItemCreditoDebitoCashbackDto>();

            // Projection is deferred, so DiasParaExpirar is computed from the date on which the
            // result is enumerated, not the date on which this method is called.
            return itensCreditoDebitoClienteList.Select(ProjectedAsDto);
        }

        public static ItemCreditoDebitoCashback Morfar(this ItemCreditoDebitoCashbackDto dto)
        {
            // The result is always an ItemCreditoCashbackManual, whatever the DTO's Tipo or
            // Origem; DataValidade is not passed on.
            return new ItemCreditoCashbackManual(
                dto.PessoaReferencia.TryParseReferencia(),
                dto.PessoaNome,
                dto.Valor,
                dto.Observacao
            );
        }
    }
}
