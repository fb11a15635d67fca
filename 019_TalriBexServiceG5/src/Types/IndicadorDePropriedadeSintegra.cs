/*
 * Covers the same three ownership cases as IndicadorDePropriedade, but numbered 1 to 3 instead of
 * 0 to 2.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDePropriedadeSintegra
    {
        MercadoriasDePropriedadeDoInformanteEEmSeuPoder = 1,
        MercadoriasDePropriedadeDoInformanteEmPoderDeTerceiros = 2,
        MercadoriasDePropriedadeDeTerceirosEmPoderDoInformante = 3
    }
}
