/*
 * Sintegra variant: national (0, the default) or Minas Gerais (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum VersaoSintegra
    {
        SintegraNacional = 0,
        SintegraMinasGerais = 1,
    }
}
