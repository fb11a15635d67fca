namespace MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions
{
    /// <summary>
    /// Carries its text through Mensagem, which the message constructor sets.
    /// </summary>
    public class EcfReducaoZException : EcfBaseException
    {
        public EcfReducaoZException()
        {
        }

        public EcfReducaoZException(string mensagem) : base(mensagem)
        {
        }
    }
}
