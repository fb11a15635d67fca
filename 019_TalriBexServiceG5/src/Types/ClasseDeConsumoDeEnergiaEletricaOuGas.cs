/*
 * Consumption classes numbered 1 to 8 plus AguaCanalizada at 99; default value 0 is not a member.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum ClasseDeConsumoDeEnergiaEletricaOuGas
    {
        Comercial = 1,
        ConsumoProprio = 2,
        IluminacaoPublica = 3,
        Industrial = 4,
        PoderPublico = 5,
        Residencial = 6,
        Rural = 7,
        ServicoPublico = 8,
        AguaCanalizada = 99
    }
}
