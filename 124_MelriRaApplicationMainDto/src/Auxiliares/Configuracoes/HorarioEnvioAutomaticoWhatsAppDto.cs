/*
 * Describes a weekly sending schedule. Each HorarioEnvioDiaDto gives a weekday, a start and an end
 * time, and an enabled flag. The wrapper keeps these days in a list that starts empty, and its
 * Null subclass, registered through KnownType, adds an empty Titulo.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public class HorarioEnvioDiaDto
    {
        public DayOfWeek DiaSemana { get; set; }
        /// <summary>
        /// Times are plain strings; no format or start-before-end rule is enforced here.
        /// </summary>
        public string HoraInicio { get; set; } = string.Empty;
        public string HoraFim { get; set; } = string.Empty;
        public bool Habilitado { get; set; } = true;
    }

    [KnownType(typeof(HorarioEnvioAutomaticoWhatsAppDtoNull))]
    public class HorarioEnvioAutomaticoWhatsAppDto : TipoDto
    {
        public virtual IList<HorarioEnvioDiaDto> Dias { get; set; } = new List<HorarioEnvioDiaDto>();
    }

    public class HorarioEnvioAutomaticoWhatsAppDtoNull : HorarioEnvioAutomaticoWhatsAppDto
    {
        public override string Titulo { get; set; } = string.Empty;
        public override IList<HorarioEnvioDiaDto> Dias { get; set; } = new List<HorarioEnvioDiaDto>();
      
    }
}
