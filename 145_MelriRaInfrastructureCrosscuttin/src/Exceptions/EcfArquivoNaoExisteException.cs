namespace MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions
{
    /// <summary>
    /// Carries its text through Mensagem, which the message constructor sets.
    /// </summary>
    public class EcfArquivoNaoExisteException : EcfBaseException
    {
        public EcfArquivoNaoExisteException()
        {
        }

        public EcfArquivoNaoExisteException(string mensagem) : base(mensagem)
        {
        }
    }
}
