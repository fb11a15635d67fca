/*
 * Exception types whose Message returns the settable Mensagem property. The rejection subclass
 * fills Mensagem from its constructor argument.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Exceptions
{
    using System;

    [Serializable]
    public class MDFeBaseException : Exception
    {
        public string Mensagem { get; set; }

        public override string Message => Mensagem;
    }

    public class MDFeRejeicaoException : MDFeBaseException
    {
        public MDFeRejeicaoException(string mensagem)
        {
            Mensagem = mensagem;
        }
    }
}
