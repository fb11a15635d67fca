/*
 * Person classifications 1 to 6, each with a display label; zero is unnamed.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Pessoa
{
    public enum TipoClassificacao
    {
        [Description("Contribuinte")]
        Contribuinte = 1,
        [Description("Indústria")]
        Industria = 2,
        [Description("Indústria Simples Nacional")]
        IndustriaSimplesNacional = 3,
        [Description("Público")]
        Publico = 4,
        [Description("Contribuinte Simples Nacional")]
        ContribuinteSimplesNacional = 5,
        [Description("Não Contribuinte")]
        NaoContribuinte = 6,
        /// <summary>
        /// Ten aliases follow: ContribuinteICMS, CONTRIBUINTE, Normal, ClienteFornecedor and
        /// Comercializa equal Contribuinte at 1, and the remaining five equal NaoContribuinte at 6.
        /// Enum.Parse on any of them yields 1 or 6, and ToString may return any alias.
        /// </summary>
        ContribuinteICMS = Contribuinte,
        CONTRIBUINTE = Contribuinte,
        Normal = Contribuinte,
        ClienteFornecedor = Contribuinte,
        Comercializa = Contribuinte,
        ConsumidorFinal = NaoContribuinte,
        CONSUMIDORFINAL = NaoContribuinte,
        NAO_CONTRIBUINTE = NaoContribuinte,
        Nenhum = NaoContribuinte,
        Outros = NaoContribuinte,
    }
}
