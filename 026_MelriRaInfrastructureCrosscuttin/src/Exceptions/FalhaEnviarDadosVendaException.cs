using System;

namespace MelriRa.Infrastructure.Crosscutting.Exceptions
{
    /// <summary>
    /// The fiscal device refused a sale with one of the codes of a failed emission; the code is
    /// kept beside the message shown to the user.
    /// </summary>
    public class FalhaEnviarDadosVendaException : Exception
    {
        public FalhaEnviarDadosVendaException(string codigo, string mensagem) : base(mensagem)
        {
            Codigo = codigo;
        }

        public string Codigo { get; }
    }
}
