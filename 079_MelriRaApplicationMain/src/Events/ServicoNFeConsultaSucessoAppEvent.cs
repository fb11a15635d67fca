/*
 * Holds an information string and a Homologacao flag, both fixed by the constructor and exposed
 * only as get-only properties.
 */
namespace MelriRa.Application.Main.Events
{
    public class ServicoNFeConsultaSucessoAppEvent
    {
        public ServicoNFeConsultaSucessoAppEvent(string informacao, bool homologacao)
        {
            Informacao = informacao;
            Homologacao = homologacao;
        }

        public string Informacao { get; }

        public bool Homologacao { get; }
    }
}
