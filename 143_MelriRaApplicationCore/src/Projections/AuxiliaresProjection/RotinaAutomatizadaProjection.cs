/*
 * Maps a RotinaAutomatizada entity to a RotinaAutomatizadaDto and back. It covers the
 * ExecutarAjustarQuantidadeReservada setting and three Horario settings for that routine. The
 * outward direction copies the four values one to one, and the inward direction uses the same
 * GrupoConfiguracaoServidorFactory setter chain as RevendaProjection.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class RotinaAutomatizadaProjection
    {
        public static RotinaAutomatizadaDto ProjectedAsDto(this RotinaAutomatizada rotinaAutomatizada)
        {
            // No EmptyWhenNull helpers are applied here, so each value reaches the DTO exactly as
            // the entity holds it.
            return new RotinaAutomatizadaDto()
            {
                ExecutarAjustarQuantidadeReservada = rotinaAutomatizada.ExecutarAjustarQuantidadeReservada,
                HorarioAjustarQuantidadeReservada = rotinaAutomatizada.HorarioAjustarQuantidadeReservada,
                SegundoHorarioAjustarQuantidadeReservada = rotinaAutomatizada.SegundoHorarioAjustarQuantidadeReservada,
                TerceiroHorarioAjustarQuantidadeReservada = rotinaAutomatizada.TerceiroHorarioAjustarQuantidadeReservada
            };
        }

        public static RotinaAutomatizada Morfar(this RotinaAutomatizadaDto rotinaAutomatizadaDto)
        {
            // The factory receives all four DTO values before Criar builds the entity. If the
            // result is not a RotinaAutomatizada, the as cast turns it into null.
            return FluentFactory<GrupoConfiguracaoServidorFactory>
                .Init()
                .SetarExecutarAjustarQuantidadeReservada(rotinaAutomatizadaDto.ExecutarAjustarQuantidadeReservada)
                .SetarHorarioAjustarQuantidadeReservada(rotinaAutomatizadaDto.HorarioAjustarQuantidadeReservada)
                .SetarSegundoHorarioAjustarQuantidadeReservada(rotinaAutomatizadaDto.SegundoHorarioAjustarQuantidadeReservada)
                .SetarTerceiroHorarioAjustarQuantidadeReservada(rotinaAutomatizadaDto.TerceiroHorarioAjustarQuantidadeReservada)
                .Criar<RotinaAutomatizada>() as RotinaAutomatizada;
        }
    }
}
