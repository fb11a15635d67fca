/*
 * Maps SNGPC file records between the ArquivoSngpc domain object and ArquivoSngpcDto, both for one
 * item and for a collection. Morfar rebuilds the domain object through its factory, and the
 * collection projection reuses the single-item projection.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ArquivoSngpcProjection
    {
        public static ArquivoSngpcDto ProjectedAsDto(this ArquivoSngpc arquivoSngpc)
        {
            // The initializer fills the file-specific fields first. The chained
            // ProjectedAsDto(arquivoSngpc) is a different overload, not this method, and its
            // result is cast back to ArquivoSngpcDto.
            return (ArquivoSngpcDto)new ArquivoSngpcDto()
            {
                CodigoHash = arquivoSngpc.CodigoHash.ToStringEmptyWhenNull(),
                NomeArquivo = arquivoSngpc.NomeArquivo.ToStringEmptyWhenNull(),
                DataTransmissao = arquivoSngpc.DataTransmissao,
                DataValidacao = arquivoSngpc.DataValidacao,
                InicioReferencia = arquivoSngpc.InicioReferencia,
                FimReferencia = arquivoSngpc.FimReferencia,
                MensagemValidacao = arquivoSngpc.MensagemValidacao.ToStringEmptyWhenNull(),
            }.ProjectedAsDto(arquivoSngpc);
        }

        /// <summary>
        /// The company reference comes from the caller, while Id, Versao and Ativo are taken from
        /// the DTO along with the file fields.
        /// </summary>
        public static ArquivoSngpc Morfar(this ArquivoSngpcDto arquivoSngpcDto, string empresaReferencia)
        {
            return FluentFactory<ArquivoSngpcFactory>.Init()
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarCodigoHash(arquivoSngpcDto.CodigoHash)
                .SetarNomeArquivo(arquivoSngpcDto.NomeArquivo)
                .SetarDataTransmissao(arquivoSngpcDto.DataTransmissao)
                .SetarDataValidacao(arquivoSngpcDto.DataValidacao)
                .SetarInicioReferencia(arquivoSngpcDto.InicioReferencia)
                .SetarFimReferencia(arquivoSngpcDto.FimReferencia)
                .SetarMensagemValidacao(arquivoSngpcDto.MensagemValidacao)
                .SetarId(arquivoSngpcDto.Id)
                .SetarVersao(arquivoSngpcDto.Versao)
                .SetarAtivo(arquivoSngpcDto.Ativo)
                .Criar();
        }

        public static IEnumerable<ArquivoSngpcDto> ProjectedAsCollectionDto(this IEnumerable<ArquivoSngpc> reservas)
        {
            // Materialising the input into a list means the source is enumerated only once, both
            // for the Any check and for the projection.
            var enumerable = reservas.ToListEmptyWhenNull();
            if (!enumerable.Any())
                return Enumerable.Empty<ArquivoSngpcDto>();

            // Select is deferred, so each item is projected only when the caller enumerates the
            // result.
            return enumerable.Select(ProjectedAsDto);
        }
    }
}
