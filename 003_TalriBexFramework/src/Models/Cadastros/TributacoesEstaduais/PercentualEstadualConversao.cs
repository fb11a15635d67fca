/*
 * Holds one state's ICMS rules in six fixed slots, one per recipient class, taken from a
 * dictionary keyed by TipoCalculo. The constructor fills each slot through Obter, so a class with
 * no entry gets a PercentualNull. ValidarPercentuais then checks only the slots that hold a real
 * rule.
 */
using System.Collections.Generic;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Objects;
using TalriBex.Framework.Models.Enums.TributacoesEstaduais;

namespace TalriBex.Framework.Models.Cadastros.TributacoesEstaduais
{
    /// <summary>
    /// The ICMS rules of one state, one per class of recipient; a class without a rule keeps a
    /// PercentualNull.
    /// </summary>
    public class PercentualEstadualConversao
    {
        /// <summary>
        /// The dictionary is read only while the object is built and is not kept, so the caller may
        /// clear or reuse it afterwards, as CriarPercentual does.
        /// </summary>
        public PercentualEstadualConversao(int ufCodigoIbge, IDictionary<TipoCalculo, Percentual> percentuais)
        {
            UfCodigoIbge = ufCodigoIbge;
            NaoContribuinte = Obter(percentuais, TipoCalculo.NaoContribuinte);
            Contribuinte = Obter(percentuais, TipoCalculo.Contribuinte);
            ContribuinteSimplesNacional = Obter(percentuais, TipoCalculo.ContribuinteSimplesNacional);
            Industria = Obter(percentuais, TipoCalculo.Industria);
            IndustriaSimplesNacional = Obter(percentuais, TipoCalculo.IndustriaSimplesNacional);
            Publico = Obter(percentuais, TipoCalculo.Publico);
        }

        /// <summary>
        /// Any key other than the six asked for is ignored. For example, a dictionary holding only
        /// Contribuinte leaves the other five slots as separate PercentualNull instances.
        /// </summary>
        private static Percentual Obter(IDictionary<TipoCalculo, Percentual> percentuais, TipoCalculo tipoCalculo)
            => percentuais.TryGetValue(tipoCalculo, out var percentual) ? percentual : new PercentualNull();

        public void ValidarPercentuais()
        {
            foreach (var percentual in new[] { NaoContribuinte, Contribuinte, ContribuinteSimplesNacional, Industria, IndustriaSimplesNacional, Publico })
            {
                // Classes with no rule are skipped, so only rules the source supplied go through
                // the fallback to a default CST or CSOSN.
                if (!(percentual is PercentualNull))
                    percentual.ValidarPercentual();
            }
        }

        public int UfCodigoIbge { get; }
        public Percentual NaoContribuinte { get; }
        public Percentual Contribuinte { get; }
        public Percentual ContribuinteSimplesNacional { get; }
        public Percentual Industria { get; }
        public Percentual IndustriaSimplesNacional { get; }
        public Percentual Publico { get; }
    }
}
