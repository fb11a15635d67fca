/*
 * Marks immunity from ICMS or IPI with codes 0 to 2. Nenhum is -1, so the default 0 is not Nenhum.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDaOperacaoImune
    {
        SemEnvolverItemImuneDoIcmsOuIpi = 0,
        EnvolvendoLivroJornalPeriodicoOuComOPapelDestinadoAImpressaoDestesImunesDoIcmsEDoIpi = 1,
        EnvolvendoMineralImuneDoIpi = 2,
        Nenhum = -1
    }
}
