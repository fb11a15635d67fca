/*
 * Solution variants 1 to 6: Caixa's Sigcb and Sicob, two Unicred modes and two Sicoob modes.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Enums
{
    public enum TipoSolucao
    {
        Sigcb = 1,
        Sicob = 2,
        UnicredTrocaEletronicaBeneficiario = 3,
        UnicredCobrancaBeneficiarioWeb = 4,
        SicoobCobrancaTradicional = 5,
        SicoobNovaCobranca = 6
    }
}
