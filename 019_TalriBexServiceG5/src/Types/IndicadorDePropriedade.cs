/*
 * Says who owns an inventoried item and who holds it, with codes 0 to 2.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDePropriedade
    {
        ItemDePropriedadeDoInformanteEEmSeuPoder = 0,
        ItemDePropriedadeDoInformanteEmPosseDeTerceiros = 1,
        ItemDePropriedadeDeTerceirosEmPosseDoInformante = 2
    }
}
