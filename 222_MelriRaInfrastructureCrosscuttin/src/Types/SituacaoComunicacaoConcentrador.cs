/*
 * Implicit values 0 to 2, so an unset field reads as Finalizada.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Types
{
    public enum SituacaoComunicacaoConcentrador
    {
        Finalizada,
        Perda,
        Retorno
    }
}
