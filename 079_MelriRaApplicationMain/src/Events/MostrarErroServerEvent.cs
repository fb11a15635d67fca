/*
 * Holds one error string, given to the constructor and writable through Erro.
 */
namespace MelriRa.Application.Main.Events
{
    public class MostrarErroServerEvent
    {
        public string Erro { get; set; }

        public MostrarErroServerEvent(string erro)
        {
            Erro = erro;
        }
    }
}
