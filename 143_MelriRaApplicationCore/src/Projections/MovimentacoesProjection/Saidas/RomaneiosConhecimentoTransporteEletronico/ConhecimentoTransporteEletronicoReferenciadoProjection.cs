/*
 * Translates ConhecimentoTransporteEletronicoReferenciado records, with number, series, issue
 * time, taker name, municipality, district and total, between the domain type and its DTO. Each
 * direction has a single-item method and a collection method that applies it to every element.
 * ConhecimentoTransporteEletronicoReferenciadoDtoNull stands for a missing item: ProjectedAsDto
 * returns it for a null source, and Morfar turns it back into default. Collections can therefore
 * carry these placeholders in either direction.
 */
namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas.RomaneiosConhecimentoTransporteEletronico
{
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RomaneiosConhecimentoTransporteEletronico;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    using System.Linq;
    using System.Collections.Generic;

    public static class ConhecimentoTransporteEletronicoReferenciadoProjection
    {
        public static ConhecimentoTransporteEletronicoReferenciadoDto ProjectedAsDto(this ConhecimentoTransporteEletronicoReferenciado conhecimentoTransporteEletronicoReferenciado)
        {
            // A null source produces a new null-object DTO instead of null, so this method never
            // returns null.
            if (conhecimentoTransporteEletronicoReferenciado.IsNull())
                return new ConhecimentoTransporteEletronicoReferenciadoDtoNull();

            // Numero, DataHoraEmissao and Total are copied unchanged, and the other text fields
            // use ToStringEmptyWhenNull. ConhecimentoTransporteEletronicoReferencia goes through
            // ToStringEmptyWhenDefault instead.
            return new ConhecimentoTransporteEletronicoReferenciadoDto()
            {
                Numero = conhecimentoTransporteEletronicoReferenciado.Numero,
                Serie = conhecimentoTransporteEletronicoReferenciado.Serie.ToStringEmptyWhenNull(),
                DataHoraEmissao = conhecimentoTransporteEletronicoReferenciado.DataHoraEmissao,
                ConhecimentoTransporteEletronicoReferencia = conhecimentoTransporteEletronicoReferenciado.ConhecimentoTransporteEletronicoReferencia.ToStringEmptyWhenDefault(),
                NomeTomador = conhecimentoTransporteEletronicoReferenciado.NomeTomador.ToStringEmptyWhenNull(),
                MunicipioTomador = conhecimentoTransporteEletronicoReferenciado.MunicipioTomador.ToStringEmptyWhenNull(),
                BairroTomador = conhecimentoTransporteEletronicoReferenciado.BairroTomador.ToStringEmptyWhenNull(),
                Total = conhecimentoTransporteEletronicoReferenciado.Total
            };
        }

        public static IEnumerable<ConhecimentoTransporteEletronicoReferenciadoDto> ProjectedAsCollectionDto(this IEnumerable<ConhecimentoTransporteEletronicoReferenciado> conhecimentoTransporteEletronicoReferenciados)
        {
            var enumerableConhecimentoTransporteEletronicoReferenciado = conhecimentoTransporteEletronicoReferenciados.ToListEmptyWhenNull();

            // A non-empty list is projected lazily through ProjectedAsDto, so any null element
            // comes out as a ConhecimentoTransporteEletronicoReferenciadoDtoNull rather than null.
            if (enumerableConhecimentoTransporteEletronicoReferenciado.Any())
                return enumerableConhecimentoTransporteEletronicoReferenciado.Select(ProjectedAsDto);

            // With no elements, a new empty List of the null-DTO type is returned, and IEnumerable
            // covariance lets it stand as the declared return type.
            return new List<ConhecimentoTransporteEletronicoReferenciadoDtoNull>();
        }

        public static ConhecimentoTransporteEletronicoReferenciado Morfar(this ConhecimentoTransporteEletronicoReferenciadoDto conhecimentoTransporteEletronicoReferenciadoDto)
        {
            // A null-object DTO returns default(ConhecimentoTransporteEletronicoReferenciado)
            // without reading any of its fields.
            if (conhecimentoTransporteEletronicoReferenciadoDto.Is<ConhecimentoTransporteEletronicoReferenciadoDtoNull>())
                return default(ConhecimentoTransporteEletronicoReferenciado);

            // Every DTO field is handed to the factory through its own setter, and Criar builds
            // the domain object last. A field added to the DTO stays unmapped until a matching
            // setter call is chained before Criar.
            return FluentFactory<ConhecimentoTransporteEletronicoReferenciadoFactory>.Init()
                        .SetarNumero(conhecimentoTransporteEletronicoReferenciadoDto.Numero)
                        .SetarSerie(conhecimentoTransporteEletronicoReferenciadoDto.Serie)
                        .SetarDataHoraEmissao(conhecimentoTransporteEletronicoReferenciadoDto.DataHoraEmissao)
                        .SetarNomeTomador(conhecimentoTransporteEletronicoReferenciadoDto.NomeTomador)
                        .SetarMunicipioTomador(conhecimentoTransporteEletronicoReferenciadoDto.MunicipioTomador)
                        .SetarBairroTomador(conhecimentoTransporteEletronicoReferenciadoDto.BairroTomador)
                        .SetarConhecimentoTransporteEletronicoReferencia(conhecimentoTransporteEletronicoReferenciadoDto.ConhecimentoTransporteEletronicoReferencia)
                        .SetarTotal(conhecimentoTransporteEletronicoReferenciadoDto.Total)
                      .Criar();
        }

        public static IEnumerable<ConhecimentoTransporteEletronicoReferenciado> MorfarCollection(this IEnumerable<ConhecimentoTransporteEletronicoReferenciadoDto> conhecimentoTransporteEletronicoReferenciadosDto)
        {
            var enumerableConhecimentoTransporteEletronicoReferenciadoDto = conhecimentoTransporteEletronicoReferenciadosDto.ToListEmptyWhenNull();
            if (!enumerableConhecimentoTransporteEletronicoReferenciadoDto.Any())
                return Enumerable.Empty<ConhecimentoTransporteEletronicoReferenciado>();
            
            // Each DTO is converted by Morfar only when the result is enumerated, and a
            // null-object element becomes default in the output. An empty input returns
            // Enumerable.Empty instead.
            return enumerableConhecimentoTransporteEletronicoReferenciadoDto.Select(Morfar);
        }
    }
}
