/*
 * Legal-entity classification valued 0 to 4 with display texts.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum ClassificacaoPessoaJuridica
    {
        [Description("Contribuinte")]
        Contribuinte = 0,

        [Description("Indústria")]
        Industria = 1,

        /// <summary>
        /// The two Simples Nacional variants sit at 2 and 4, not side by side, so range checks
        /// cannot group them by value.
        /// </summary>
        [Description("Indústria Simples Nacional")]
        IndustriaSimplesNacional = 2,

        [Description("Público")]
        Publico = 3,

        [Description("Contribuinte Simples Nacional")]
        ContribuinteSimplesNacional = 4
    }
}
