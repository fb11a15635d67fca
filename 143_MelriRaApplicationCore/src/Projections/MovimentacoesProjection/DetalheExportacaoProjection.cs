/*
 * Converts export details between the domain model and their DTOs, singly and as collections. A
 * null domain object becomes a DetalheExportacaoDtoNull, and that DTO converts back to null. In
 * both directions a null or empty collection yields an empty sequence rather than null.
 * DTO-to-domain conversion goes through the builder started by DetalheExportacao.Criar and
 * finished by Build.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class DetalheExportacaoProjection
    {
        public static DetalheExportacaoDto ProjectedAsDto(this DetalheExportacao detalheExportacao)
        {
            if(detalheExportacao.IsNull())
            {
                // The null-object DTO lets callers read fields without a null check. Morfar maps
                // it back to null.
                return new DetalheExportacaoDtoNull();
            }

            return new DetalheExportacaoDto
            {
                ChaveAcessoNfeExportacao = detalheExportacao.ChaveAcessoNfeExportacao.ToStringEmptyWhenNull(),
                QuantidadeExportacao = detalheExportacao.QuantidadeExportacao,
                NumeroRegistroExportacao = detalheExportacao.NumeroRegistroExportacao,
                NumeroDrawback = detalheExportacao.NumeroDrawback
            };
        }

        public static System.Collections.Generic.IEnumerable<DetalheExportacaoDto> ProjectedAsCollectionDto(this System.Collections.Generic.IEnumerable<DetalheExportacao> detalhesExportacao)
        {
            // Null input becomes an empty list, so the Any check below cannot meet a null
            // reference.
            var detalhes = detalhesExportacao.ToListEmptyWhenNull();

            if(!detalhes.Any())
            {
                return System.Linq.Enumerable.Empty<DetalheExportacaoDto>();
            }

            // ToList runs the projection eagerly, so later enumerations reuse the same DTO
            // instances.
            var detalhesProjetados = detalhes.Select(ProjectedAsDto).ToList();

            return detalhesProjetados;
        }

        public static DetalheExportacao Morfar(this DetalheExportacaoDto dto)
        {
            if(dto.Is<DetalheExportacaoDtoNull>())
            {
                return null;
            }

            // Each field is passed to the builder as is; any validation happens in Build.
            return DetalheExportacao.Criar()
                .ComChaveAcessoNfeExportacao(dto.ChaveAcessoNfeExportacao)
                .ComNumeroDrawback(dto.NumeroDrawback)
                .ComNumeroRegistroExportacao(dto.NumeroRegistroExportacao)
                .ComQuantidadeExportacao(dto.QuantidadeExportacao)
                .Build();
        }

        public static System.Collections.Generic.IEnumerable<DetalheExportacao> MorfarCollection(this System.Collections.Generic.IEnumerable<DetalheExportacaoDto> dtos)
        {
            var dtosValidos = dtos.ToListEmptyWhenNull();

            if(!dtosValidos.Any())
            {
                return System.Linq.Enumerable.Empty<DetalheExportacao>();
            }

            // Unlike the DTO projection, this result is not materialized. Each enumeration calls
            // Morfar again and builds new domain objects.
            return dtosValidos.Select(Morfar);
        }
    }
}
