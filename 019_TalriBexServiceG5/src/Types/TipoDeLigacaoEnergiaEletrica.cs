/*
 * Connection phases numbered 1 to 3; 0 has no member.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeLigacaoEnergiaEletrica
    {
        Monofasico = 1,
        Bifasico,
        Trifasico
    }
}
