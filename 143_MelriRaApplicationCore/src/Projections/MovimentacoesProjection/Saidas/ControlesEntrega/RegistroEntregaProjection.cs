/*
 * Converts delivery records between RegistroEntregaDto and the RegistroEntrega domain object in
 * both directions. Each record's items are converted by ContoleEntregaItemProjection. A
 * RegistroEntregaDtoNull maps to default(RegistroEntrega), and a null domain record maps back to a
 * new RegistroEntregaDtoNull, so a missing record is represented on both sides.
 */
namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.ControlesEntrega
{
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ControlesEntrega;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    using System.Linq;
    using System.Collections.Generic;

    public static class RegistroEntregaProjection
    {
        public static RegistroEntrega Morfar(this RegistroEntregaDto dto, string nomeUsuario)
        {
            // The null-object DTO is recognised by its type, so none of its fields are read. For a
            // real DTO, the user name comes from the caller, and Morfar sets only items, date,
            // responsible and user name.
            if (dto.Is<RegistroEntregaDtoNull>())
                return default(RegistroEntrega);

            return FluentFactory<RegistroEntregaBuilder>
                                            .Init()
                                                .SetarItens(ContoleEntregaItemProjection.MorfarCollection(dto.Itens))
                                                .SetarData(dto.Data)
                                                .SetarResponsavel(dto.Responsavel)
                                                .SetarNomeUsuario(nomeUsuario)
                                            .Criar();
        }

        public static RegistroEntregaDto ProjectedAsDto(this RegistroEntrega registroEntrega, string controleEntregaReferencia)
        {
            if (registroEntrega.IsNull())
                return new RegistroEntregaDtoNull();

            // ControleEntregaReferencia comes from the caller's argument rather than from the
            // record, and a null argument becomes an empty string.
            return new RegistroEntregaDto()
            {
                Itens = ContoleEntregaItemProjection.ProjectedAsCollectionDto(registroEntrega.Itens),
                Data = registroEntrega.Data,
                Responsavel = registroEntrega.Responsavel.ToStringEmptyWhenNull(),
                ControleEntregaReferencia = controleEntregaReferencia.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<RegistroEntregaDto> ProjectedAsCollectionDto(this IEnumerable<RegistroEntrega> registrosEntrega, string controleEntregaReferencia)
        {
            var enumerableRegistrosEntrega = registrosEntrega.ToListEmptyWhenNull();
            // An empty input gives an empty sequence typed as the null DTO, which IEnumerable
            // covariance lets stand as RegistroEntregaDto. Otherwise Select is lazy, so each
            // record is projected only when the result is enumerated.
            if (!enumerableRegistrosEntrega.Any())
                return Enumerable.Empty<RegistroEntregaDtoNull>();
            
            return enumerableRegistrosEntrega.Select(item => item.ProjectedAsDto(controleEntregaReferencia));
        }
    }
}
