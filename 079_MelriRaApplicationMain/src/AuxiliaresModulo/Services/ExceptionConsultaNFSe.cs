/*
 * Exception that carries only a message, for errors in an NFSe query.
 */
using System;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class ExceptionConsultaNFSe : Exception
    {
        public ExceptionConsultaNFSe(string mensagem)
            : base(mensagem)
        {

        }
    }
}
