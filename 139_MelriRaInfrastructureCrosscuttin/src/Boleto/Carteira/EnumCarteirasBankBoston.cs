/*
 * Portfolio codes numbered contiguously from 1 to 4, each with an explicit integer value.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public enum EnumCarteirasBankBoston
    {
        Simples = 01,

        Direta = 02,

        Escritural = 03,

        Caucao = 04,
    }
}
