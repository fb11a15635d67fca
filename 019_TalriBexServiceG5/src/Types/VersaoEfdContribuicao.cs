/*
 * EFD Contribuições layout version. Each label is the value plus one, zero-padded: Versao003 is 2,
 * labeled 003.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum VersaoEfdContribuicao
    {
        [Description("001")]
        Versao001 = 0,
        [Description("002")]
        Versao002 = 1,
        [Description("003")]
        Versao003 = 2,
    }
}
