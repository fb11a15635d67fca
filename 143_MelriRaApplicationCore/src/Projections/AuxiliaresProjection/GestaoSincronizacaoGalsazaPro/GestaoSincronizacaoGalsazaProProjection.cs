/*
 * Maps sales sync records into DTOs, using a placeholder DTO for missing records and a lazy
 * collection projection over the single-record method. The sale type is shown as text. The two
 * sale document types get fixed labels, other defined values use their short description, and
 * undefined values give an empty string.
 */
using System;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro;
using MelriRa.Domain.Main.Aggregates.GalsazaPro;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.GestaoSincronizacaoGalsazaPro
{
    public static class GestaoSincronizacaoGalsazaProProjection
    {
        /// <summary>
        /// A missing sale yields VendaSincronizacaoGalsazaProDtoNull rather than null. Otherwise
        /// the Id is carried as its string form.
        /// </summary>
        public static VendaSincronizacaoGalsazaProDto ProjectedAsDto(this VendaSincronizacaoGalsazaPro venda)
        {
            if (venda.IsNull())
            {
                return new VendaSincronizacaoGalsazaProDtoNull();
            }

            return new VendaSincronizacaoGalsazaProDto
            {
                Id = venda.Id.ToString(),
                Sincronizado = venda.Sincronizado,
                Numero = venda.Numero,
                Data = venda.Data,
                TipoToText = ObterTipoToText(venda.Tipo),
                Total = venda.Total,
                Cancelada = venda.Cancelada,
                MensagemErro = venda.MensagemErro.ToStringEmptyWhenNull()
            };
        }

        /// <summary>
        /// Enum.IsDefined rejects values with no named member, such as an integer cast outside the
        /// enum. Those values return an empty string before RetornarDescricaoCurta is reached.
        /// </summary>
        private static string ObterTipoToText(TipoMovimentacao tipo)
        {
            if (!Enum.IsDefined(typeof(TipoMovimentacao), tipo))
                return string.Empty;

            switch (tipo)
            {
                case TipoMovimentacao.NFeVenda:
                    return "NF-e";
                case TipoMovimentacao.NFceVenda:
                    return "NFC-e";
                default:
                    return tipo.RetornarDescricaoCurta();
            }
        }

        /// <summary>
        /// Empty input gives an empty list typed as the placeholder DTO. Otherwise each element is
        /// projected only when the result is enumerated.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<VendaSincronizacaoGalsazaProDto> ProjectedAsCollectionDto(this System.Collections.Generic.IEnumerable<VendaSincronizacaoGalsazaPro> vendas)
        {
            var collection = vendas.ToListEmptyWhenNull();
            if (collection.Any())
            {
                return collection.Select(ProjectedAsDto);
            }
            System.Collections.Generic.IEnumerable<VendaSincronizacaoGalsazaProDto> result = new System.Collections.Generic.List<VendaSincronizacaoGalsazaProDtoNull>();
            return result;
        }
    }
}
