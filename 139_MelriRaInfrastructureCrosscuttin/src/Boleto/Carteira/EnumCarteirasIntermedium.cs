/*
 * Single portfolio code, EscritualEletronicaSimples, with the integer value 112.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasIntermedium
    {
        EscritualEletronicaSimples = 112
    }
}
