using System;

namespace MelriRa.Infrastructure.Crosscutting.Exceptions
{
    /// <summary>
    /// The national environment refused a document query for querying too often (656); it still
    /// says the last NSU it reached, from which the next query resumes.
    /// </summary>
    public class ExceptionConsumoIndevido : Exception
    {
        public ExceptionConsumoIndevido(string mensagem, long ultimoNsuNfe) : base(mensagem)
        {
            UltimoNsuNfe = ultimoNsuNfe;
        }

        public long UltimoNsuNfe { get; }
    }
}
