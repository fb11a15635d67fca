using System;
using TalriBex.Framework.Models.Enums.Jornadas;

namespace TalriBex.Framework.Models.Jornadas
{
    /// <summary>
    /// A work shift of the fuel station: its opening and, once closed, its closing time.
    /// </summary>
    public class JornadaConversao
    {
        public void SetarJornadada(int id, StatusJornada status, DateTime abertura, DateTime fechamento)
        {
            Id = id;
            Status = status;
            Abertura = abertura;
            Fechamento = fechamento;
        }

        public int Id { get; private set; }
        public StatusJornada Status { get; private set; }
        public DateTime Abertura { get; private set; }
        public DateTime Fechamento { get; private set; }
    }
}
