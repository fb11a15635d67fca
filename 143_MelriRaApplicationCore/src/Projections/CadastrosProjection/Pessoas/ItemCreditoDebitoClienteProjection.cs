/*
 * Maps customer credit and debit ledger items to ItemCreditoDebitoClienteDto, and rebuilds a
 * manual credit from a DTO. The item's concrete subtype decides the Cancelado and Manual flags.
 * The DTO is then passed to EntityProjection together with the entity.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class ItemCreditoDebitoClienteProjection
    {
        public static ItemCreditoDebitoClienteDto ProjectedAsDto(this ItemCreditoDebitoCliente itemCreditoDebitoCliente)
        {
            // Manual is true for either manual subtype, debit or credit. Observacao is read
            // through the IItemCreditoDebitoCashbackObservacao view. It falls back to an empty
            // string when To yields null.
            ItemCreditoDebitoClienteDto dto = new ItemCreditoDebitoClienteDto
            {
                Valor = itemCreditoDebitoCliente.Valor,
                Cancelado = itemCreditoDebitoCliente.Is<ItemDebitoClienteCancelado>(),
                PessoaReferencia = itemCreditoDebitoCliente.PessoaReferencia.ToStringEmptyWhenDefault(),
                Manual = itemCreditoDebitoCliente.Is<ItemDebitoClienteManual>() || itemCreditoDebitoCliente.Is<ItemCreditoClienteManual>(),
                Origem = itemCreditoDebitoCliente.Origem.ToStringEmptyWhenNull(),
                Observacao = itemCreditoDebitoCliente.To<IItemCreditoDebitoCashbackObservacao>()?.Observacao ?? string.Empty,
                MovimentoConta = itemCreditoDebitoCliente.MovimentoConta
            };

            // The cast requires EntityProjection.ProjectedAsDto to return an
            // ItemCreditoDebitoClienteDto; any other type throws InvalidCastException.
            return (ItemCreditoDebitoClienteDto)EntityProjection.ProjectedAsDto(dto, itemCreditoDebitoCliente);
        }

        public static IEnumerable<ItemCreditoDebitoClienteDto> ProjectedAsCollection(this IEnumerable<ItemCreditoDebitoCliente> itensCreditoDebitoCliente)
        {
            List<ItemCreditoDebitoCliente> itensCreditoDebitoClienteList = itensCreditoDebitoCliente.ToListEmptyWhenNull();
            // Here Select runs over the materialized list, so the source is enumerated only once,
            // though the mapping itself still happens lazily.
            return itensCreditoDebitoClienteList.Any()
                        ? itensCreditoDebitoClienteList.Select(ProjectedAsDto)
                        : Enumerable.Empty<ItemCreditoDebitoClienteDto>();
        }

        public static ItemCreditoDebitoCliente Morfar(this ItemCreditoDebitoClienteDto dto)
        {
            // Always yields an ItemCreditoClienteManual, whatever the DTO's Cancelado or Manual
            // flags say. PessoaReferencia goes back through TryParseReferencia from its text form.
            return new ItemCreditoClienteManual(dto.PessoaReferencia.TryParseReferencia(),
                dto.Valor, dto.Observacao, dto.MovimentoConta);
        }
    }
}
