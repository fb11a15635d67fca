/*
 * Converts the labour-cost aggregate MaoObra to and from MaoObraDto, with MaoObraDtoNull as the
 * null-object DTO in both directions. A null entity projects to MaoObraDtoNull, and a
 * MaoObraDtoNull morphs back to null. Projection copies four fields and then hands the DTO to a
 * shared ProjectedAsDto overload, while morphing rebuilds the aggregate through the fluent
 * MaoObraFactory.
 */
using MelriRa.Application.Main.Dto.Industrias.MaosObra;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.MaosObra;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.MaosObra
{
    public static class MaoObraProjection
    {
        public static MaoObraDto ProjectedAsDto(this Domain.Main.Aggregates.IndustriasAgg.MaosObra.MaoObra maoObra)
        {
            if (HelperObject.IsNull(maoObra))
            {
                return new MaoObraDtoNull();
            }

            // The DTO with its four copied fields goes, together with the entity, to another
            // ProjectedAsDto overload, and whatever that returns is the result.
            return new MaoObraDto
            {
                PercentualHorasImprodutivas = maoObra.PercentualHorasImprodutivas,
                DiasDescansoRemunerado = maoObra.DiasDescansoRemunerado,
                Hora = maoObra.Hora,
                Minuto = maoObra.Minuto
            }.ProjectedAsDto(maoObra);
        }

        /// <summary>
        /// The id comes from the DTO, but empresaReferencia comes only from the caller, so the same
        /// DTO can be rebuilt under whichever company the caller passes.
        /// </summary>
        public static Domain.Main.Aggregates.IndustriasAgg.MaosObra.MaoObra Morfar(this MaoObraDto maoObraDto, string empresaReferencia)
        {
            if (maoObraDto.Is<MaoObraDtoNull>())
            {
                return null;
            }

            return FluentFactory<MaoObraFactory>.Init()
                                              .SetarId(maoObraDto.Id)
                                              .SetarDiasDescansoRemunerado(maoObraDto.DiasDescansoRemunerado)
                                              .SetarPercentualHorasImprodutivas(maoObraDto.PercentualHorasImprodutivas)
                                              .SetarHora(maoObraDto.Hora)
                                              .SetarMinuto(maoObraDto.Minuto)
                                              .SetarEmpresaReferencia(empresaReferencia)
                                              .Criar();
        }
    }
}
