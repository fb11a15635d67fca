/*
 * One promotion weekday with start and end times; the text versions are separate settable strings
 * and are not computed from the DateTime values.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Promocoes
{
    public class DiaPromocaoDto
    {
        public DayOfWeek Dia { get; set; }
        public DateTime HoraVigenciaInicial { get; set; }
        public DateTime HoraVigenciaFinal { get; set; }
        public string HoraVigenciaInicialToText { get; set; } = string.Empty;
        public string HoraVigenciaFinalToText { get; set; } = string.Empty;
    }
}
