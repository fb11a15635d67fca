/*
 * Tax calculation profiles valued 0 to 5 with Descriptions, then ValidaClassificacaoPessoa set to
 * 6 (the value implicit numbering would give) without a Description.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoCalculo
    {
        [Description("Não contribuinte")]
        NaoContribuinte,
        [Description("Contribuinte")]
        Contribuinte,
        [Description("Indústria")]
        Industria,
        [Description("Indústria Simples Nacional")]
        IndustriaSimplesNacional,
        [Description("Público")]
        Publico,
        [Description("Contribuinte Simples Nacional")]
        ContribuinteSimplesNacional,
        ValidaClassificacaoPessoa = 6
    }
}
