/*
 * Names three revenue types, values 1 to 3.
 */
namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Types
{
    public enum TipoDeReceita
    {
        ReceitaPropria = 1,
        ReceitaDeTerceiros = 2,
        Ressarcimento = 3
    }
}
