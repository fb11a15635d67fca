/*
 * Four implicit values, 0 to 3, so Bloquear is the default.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Types
{
    public enum TipoOperacaoBico
    {
        Bloquear,
        Liberar,
        Autorizar,
        Parar
    }
}
