/*
 * Event carrying an error text in its settable Erro property.
 */
namespace MelriRa.Distributed.Wcf.Main.Events
{
    public class MostrarErroEvent
    {
        public string Erro { get; set; }
        public MostrarErroEvent(string erro)
        {
            Erro = erro;
        }
    }
}
