/*
 * Message returns Mensagem, so Message stays null until Mensagem is set.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Exceptions
{
    [Serializable]
    public class NFeBaseException: Exception
    {
        public string Mensagem { get; set; }

        public override string Message => Mensagem;
    }
}
