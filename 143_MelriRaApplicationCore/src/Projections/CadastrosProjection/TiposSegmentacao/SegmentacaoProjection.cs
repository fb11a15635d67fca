/*
 * Converts a Segmentacao between its domain and DTO forms, with its Tipo converted by its own
 * ProjectedAsDto and Morfar.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Diagnostics.CodeAnalysis;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TiposSegmentacao
{
    public static class SegmentacaoProjection
    {
        [ExcludeFromCodeCoverage]
        public static SegmentacaoDto ProjectedAsDto(this Segmentacao segmentacao)
        {
            if (!HelperObject.IsNull(segmentacao))
            {
                // A null Data becomes DateTime.MinValue in the DTO, and Morfar passes Data back
                // unchanged, so a missing date comes back as MinValue rather than null.
                return
                    new SegmentacaoDto
                    {
                        Tipo = segmentacao.Tipo.ProjectedAsDto(),
                        Data = segmentacao.Data ?? System.DateTime.MinValue,
                        AlertarOperadorAoIndicarNaMovimentacao = segmentacao.AlertarOperadorAoIndicarNaMovimentacao
                    };
            }
            return new SegmentacaoDtoNull();
        }

        [ExcludeFromCodeCoverage]
        public static Segmentacao Morfar(this SegmentacaoDto segmentacaoDto)
        {
            // A SegmentacaoDtoNull, which ProjectedAsDto returns for a null Segmentacao, maps back
            // to null.
            if (!segmentacaoDto.Is<SegmentacaoDtoNull>())
            {
                return FluentFactory<SegmentacaoFactory>
                    .Init()
                        .SetarTipo(segmentacaoDto.Tipo.Morfar())
                        .SetarData(segmentacaoDto.Data)
                        .SetarAlertarOperadorAoIndicarNaMovimentacao(segmentacaoDto.AlertarOperadorAoIndicarNaMovimentacao)
                    .Criar();
            }

            return null;
        }
    }
}
