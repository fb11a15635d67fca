/*
 * Revenue kinds numbered 1 to 3; 0 has no member.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeReceitaSintegra
    {
        ReceitaPropria = 1,
        ReceitaDeTerceiros,
        Ressarcimento
    }
}
