/*
 * Enablement settings; its only member, VersaoPaf, is 0.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum ConfiguracaoHabilitacao
    {
        VersaoPaf = 0
    }
}
