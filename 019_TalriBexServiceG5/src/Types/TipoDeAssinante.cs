/*
 * Subscriber kinds numbered 1 to 6; 0 has no member.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeAssinante
    {
        ComercialIndustrial = 1,
        PoderPublico,
        ResidencialPessoaFisica,
        Publico,
        SemiPublico,
        Outros
    }
}
