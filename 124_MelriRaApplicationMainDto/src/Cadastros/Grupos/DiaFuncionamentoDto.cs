/*
 * Holds one weekday with Abertura and Fechamento strings. DiaSemana defaults to Monday and both
 * strings default to empty, and no time format is checked.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Grupos
{
    public class DiaFuncionamentoDto
    {
        private string _abertura = String.Empty;
        private string _fechamento = String.Empty;

        public DayOfWeek DiaSemana { get; set; } = DayOfWeek.Monday;

        public string Abertura
        {
            get { return _abertura; }
            // Guard is fully qualified because its namespace is not imported here.
            set { Infrastructure.Crosscutting.Guard.ArgumentNotNull(value, "value"); _abertura = value; }
        }

        public string Fechamento
        {
            get { return _fechamento; }
            set { Infrastructure.Crosscutting.Guard.ArgumentNotNull(value, "value"); _fechamento = value; }
        }
    }
}
