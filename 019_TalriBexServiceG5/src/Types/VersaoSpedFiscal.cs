/*
 * SPED Fiscal layout versions. Each member is labeled with a three-digit number equal to its value
 * plus two.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum VersaoSpedFiscal
    {
        [Description("002")]
        Versao002 = 0,
        [Description("003")]
        Versao003 = 1,
        [Description("004")]
        Versao004 = 2,
        [Description("005")]
        Versao005 = 3,
        [Description("006")]
        Versao006 = 4,
        [Description("007")]
        Versao007 = 5,
        [Description("008")]
        Versao008 = 6,
        [Description("009")]
        Versao009 = 7,
        [Description("010")]
        Versao010 = 8,
        /// <summary>
        /// For example, Versao011 has value 9 and label 011, since 9 + 2 = 11.
        /// </summary>
        [Description("011")]
        Versao011 = 9
    }
}
