/*
 * Configuration scope: per user, per company, or for all companies.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum UsoConfiguracao
    {
        PorUsuario = 0,
        PorEmpresa = 1,
        ParaTodasAsEmpresas = 2,
    }
}
