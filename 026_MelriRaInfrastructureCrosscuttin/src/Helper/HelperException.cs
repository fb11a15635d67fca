using System;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    public static class HelperException
    {
        /// <summary>
        /// The innermost exception, the one that says what went wrong first.
        /// </summary>
        public static Exception GetLastException(this Exception excecao)
        {
            while (excecao?.InnerException != null)
                excecao = excecao.InnerException;

            return excecao;
        }
    }
}
