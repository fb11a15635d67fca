/*
 * Char-backed enum: casting Isento to char gives 'S', and NaoIsento gives 'N'.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Enums
{
    public enum IsencaoCpmf
    {
        Isento = 'S',
        NaoIsento = 'N'
    }
}
