/*
 * PIS/COFINS code direction, entry 0 or exit 1, with aliases.
 */
namespace TalriBex.Framework.Models.Enums.TributacoesFederais
{
    public enum TipoCstPisCofins
    {
        Entrada = 0,
        Saida = 1,
        PisCofinsEntrada = Entrada,
        PisCofinsSaida = Saida,
    }
}
