/*
 * Exception base whose Message reads the settable Mensagem property instead of a constructor
 * message.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Exceptions
{
    [Serializable()]
    public class CTeBaseException : Exception
    {
        public string Mensagem { get; set; }

        public override string Message => Mensagem;
    }
}
