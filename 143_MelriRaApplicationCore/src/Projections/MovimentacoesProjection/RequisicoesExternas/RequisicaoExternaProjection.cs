/*
 * Extension methods that turn external requisition entities into DTOs. ProjectedAsDto builds the
 * full DTO and attaches the movement whose Id matches the requisition's MovimentacaoReferencia.
 * ProjectedAsRegistroW4Dto maps the same fields, under their W4 record names, onto a RegistroW4Dto
 * with no movement lookup. Each collection method applies the matching single-item projection to
 * every element.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Movimentacoes.RequisicoesExternas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.RequisicoesExternas
{
    public static class RequisicaoExternaProjection
    {
        public static RequisicaoExternaDto ProjectedAsDto(this RequisicaoExterna requisicaoExterna,IEnumerable<Movimentacao> davs)
        {
            // A null requisition yields a RequisicaoExternaDtoNull instance instead of null, so
            // callers always receive an object.
            if (requisicaoExterna == null)
                return new RequisicaoExternaDtoNull();

            // The first movement whose Id matches wins if several do. With no match, dav is null
            // and the MovimentacaoDto projection receives null.
            var dav = davs.FirstOrDefault(x => x.Id.Equals(requisicaoExterna.MovimentacaoReferencia));

            // The initializer fills the DTO, then a further ProjectedAsDto overload taking the
            // entity runs on it, and its result is cast back to RequisicaoExternaDto.
            return (RequisicaoExternaDto)new RequisicaoExternaDto
            {
               Origem = requisicaoExterna.Origem.ToStringEmptyWhenNull(),
               Numero = requisicaoExterna.Numero,
               DataHora = requisicaoExterna.DataHora,
               NumeroDav = requisicaoExterna.NumeroDav,
               NumeroMesaContaCliente = requisicaoExterna.NumeroMesaContaCliente,
               Total = requisicaoExterna.Total,
               MovimentacaoReferencia = requisicaoExterna.MovimentacaoReferencia.ToStringEmptyWhenDefault(),
               Ccf = requisicaoExterna.Ccf,
               NumeroFabricacaoEcf = requisicaoExterna.NumeroFabricacaoEcf.ToStringEmptyWhenNull(),
               MovimentacaoDto = dav.ProjectedAsDto(),
               Denegado = requisicaoExterna.Denegado
            }.ProjectedAsDto(requisicaoExterna);
        }

        public static IEnumerable<RequisicaoExternaDto> ProjectedAsCollectionDto(
            this IEnumerable<RequisicaoExterna> requisicoes,
            IEnumerable<Movimentacao> davs)
        {
            // The input is enumerated once into a list before projecting, so a lazy source is not
            // re-run.
            var requisicoesEmptyWhenNull = requisicoes.ToListEmptyWhenNull();
            if (requisicoesEmptyWhenNull.Any())
            {
                // ToList makes the projection eager: every item, and its movement lookup over
                // davs, is computed here rather than on later enumeration.
                var requisicoesDto = requisicoesEmptyWhenNull
                    .Select(re => re.ProjectedAsDto(davs))
                    .ToList();

                return requisicoesDto;
            }
            // Empty input returns Enumerable.Empty rather than an empty list.
            return Enumerable.Empty<RequisicaoExternaDto>();
        }

        public static RegistroW4Dto ProjectedAsRegistroW4Dto(
            this RequisicaoExterna requisicaoExterna)
        {
            var registroW4 = new RegistroW4Dto
            {
                OrigemRE = requisicaoExterna.Origem.ToStringEmptyWhenNull(),
                CRE = requisicaoExterna.Numero,
                DAV = requisicaoExterna.NumeroDav,
                NumeroMesaContaCliente = requisicaoExterna.NumeroMesaContaCliente,
                ValorTotalRE = requisicaoExterna.Total,
                CCF = requisicaoExterna.Ccf,
                NumeroFabricacaoECF = requisicaoExterna.NumeroFabricacaoEcf.ToStringEmptyWhenNull(),
                Denegado = requisicaoExterna.Denegado
            };
            return registroW4;
        }

        public static IEnumerable<RegistroW4Dto> ProjectedAsCollectionRegistroW4Dto(
            this IEnumerable<RequisicaoExterna> requisicoes)
        {
            var requisicoesEmptyWhenNull = requisicoes.ToListEmptyWhenNull();
            if (requisicoesEmptyWhenNull.Any())
            {
                // The method group applies the single-item W4 projection to each element, keeping
                // input order.
                var requisicoesRegistroDto = requisicoesEmptyWhenNull
                    .Select(ProjectedAsRegistroW4Dto)
                    .ToList();

                return requisicoesRegistroDto;
            }
            return Enumerable.Empty<RegistroW4Dto>();
        }
    }
}
