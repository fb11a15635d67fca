using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Exceptions
{
    /// <summary>
    /// An exchange file of the card payment manager is not where it was expected.
    /// </summary>
    public class TefArquivoNaoEncontradoException : Exception
    {
        public TefArquivoNaoEncontradoException(string nomeArquivo)
            : base("Arquivo não encontrado:" + Environment.NewLine + nomeArquivo)
        {
            NomeArquivo = nomeArquivo;
        }

        public string NomeArquivo { get; }
    }
}
