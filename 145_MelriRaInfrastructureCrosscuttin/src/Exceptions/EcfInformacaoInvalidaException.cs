namespace MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions
{
    /// <summary>
    /// Carries its text through Mensagem, which the message constructor sets.
    /// </summary>
    public class EcfInformacaoInvalidaException : EcfBaseException
    {
        public EcfInformacaoInvalidaException()
        {
        }

        public EcfInformacaoInvalidaException(string mensagem) : base(mensagem)
        {
        }
    }   
}
