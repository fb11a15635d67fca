/*
 * Immutable request pairing an IdBico string with a decimal Valor, both fixed at construction.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    public class PresetRequest
    {
        public PresetRequest(string idBico, decimal valor)
        {
            IdBico = idBico;
            Valor = valor;
        }

        public string IdBico { get; }

        public decimal Valor { get; }
    }
}
