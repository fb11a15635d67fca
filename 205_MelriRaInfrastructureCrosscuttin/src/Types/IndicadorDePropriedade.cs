/*
 * Names who owns and who holds the goods, as values 1 to 3.
 */
namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Types
{
    public enum IndicadorDePropriedade
    {
        MercadoriasDePropriedadeDoInformanteEEmSeuPoder = 1,
        MercadoriasDePropriedadeDoInformanteEmPoderDeTerceiros = 2,
        MercadoriasDePropriedadeDeTerceirosEmPoderDoInformante = 3
    }
}
