/*
 * Implicit values 0 to 2, so default(SituacaoBico) is Indefinido.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Types
{
    public enum SituacaoBico
    {
        Indefinido,
        Bloquear,
        Liberar
    }
}
