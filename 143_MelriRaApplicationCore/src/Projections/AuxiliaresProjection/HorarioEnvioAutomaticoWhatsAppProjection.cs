/*
 * Converts the WhatsApp automatic-sending schedule between its domain type and DTO. Each day entry
 * is copied field by field. Start and end times are written as hh:mm text on the way out and
 * parsed back into TimeSpan on the way in, and Morfar passes the rebuilt day list to the fluent
 * TipoFactory.
 */
using System;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class HorarioEnvioAutomaticoWhatsAppProjection
    {
        public static HorarioEnvioAutomaticoWhatsAppDto ProjectedAsDto(this HorarioEnvioAutomaticoWhatsApp horarioEnvio)
        {
            // A null Dias collection becomes an empty day list in the DTO.
            if (horarioEnvio.IsNotNull())
                return new HorarioEnvioAutomaticoWhatsAppDto
                {
                    Titulo =  horarioEnvio.Titulo.ToStringEmptyWhenNull(),
                    Dias = horarioEnvio.Dias.ToListEmptyWhenNull()
                        .Select(dia => new HorarioEnvioDiaDto
                        {
                            DiaSemana = dia.DiaSemana,
                            Habilitado = dia.Habilitado,
                            HoraInicio = FormatarHora(dia.HoraInicio),
                            HoraFim = FormatarHora(dia.HoraFim)
                        })
                        .ToList()
                };

            return new HorarioEnvioAutomaticoWhatsAppDtoNull();
        }

        public static HorarioEnvioAutomaticoWhatsApp Morfar(this HorarioEnvioAutomaticoWhatsAppDto horarioEnvioDto)
        {
            // A time that fails to parse does not stop the conversion; MorfarHora sets it to zero.
            var dias = horarioEnvioDto.Dias.ToListEmptyWhenNull()
                .Select(dia => new HorarioEnvioDia(
                    dia.DiaSemana,
                    dia.Habilitado,
                    MorfarHora(dia.HoraInicio),
                    MorfarHora(dia.HoraFim)))
                .ToList();

            return FluentFactory<TipoFactory>.Init()
                .SetarDias(dias)
                .Criar<HorarioEnvioAutomaticoWhatsApp>() as HorarioEnvioAutomaticoWhatsApp;
        }

        private static string FormatarHora(TimeSpan hora)
        {
            // Only the hour and minute components are written, two digits each, so 9 h 5 min
            // becomes "09:05"; days and seconds are dropped, so 1 day 2 h gives "02:00".
            return hora.ToString(@"hh\:mm");
        }

        private static TimeSpan MorfarHora(string hora)
        {
            // Text such as "09:05" gives 9 h 5 min, while null, empty or malformed text gives
            // TimeSpan.Zero instead of an exception.
            return TimeSpan.TryParse(hora, out var resultado) ? resultado : TimeSpan.Zero;
        }
    }
}
