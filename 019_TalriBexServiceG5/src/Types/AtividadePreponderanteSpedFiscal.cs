/*
 * Predominant activity for SPED Fiscal: IndustrialOuEquiparadoAIndustria (0) or Outros (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum AtividadePreponderanteSpedFiscal
    {
        IndustrialOuEquiparadoAIndustria = 0,

        Outros = 1
    }
}
