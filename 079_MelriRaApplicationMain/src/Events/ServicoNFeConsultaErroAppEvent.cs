/*
 * Holds one information string set by the constructor; the private setter blocks changes from
 * outside.
 */
namespace MelriRa.Application.Main.Events
{
    public class ServicoNFeConsultaErroAppEvent
    {
        public string Informacao { get; private set; }

        public ServicoNFeConsultaErroAppEvent(string informacao)
        {
            Informacao = informacao;
        }
    }
}
