/*
 * Carries one error text, set in the constructor and publicly writable afterwards.
 */
namespace MelriRa.Application.Main.Events
{
    public class MostrarErroEPararServicoEvent
    {
        public string Erro { get; set; }

        public MostrarErroEPararServicoEvent(string erro)
        {
            Erro = erro;
        }
    }
}
