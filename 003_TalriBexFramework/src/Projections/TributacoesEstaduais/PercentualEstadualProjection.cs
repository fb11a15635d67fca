/*
 * Projects state tax percentage rows into UFTributacao objects relative to one reference state
 * code. Each row is marked as interstate or not, and its six taxpayer-category percentages are
 * converted.
 */
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;
using Percentual = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Percentual;

namespace TalriBex.Framework.Projections.TributacoesEstaduais
{
    public static class PercentualEstadualProjection
    {
        private static UFTributacao Morfar(PercentualEstadualConversao percentualEstadual, int ufCodigoIbge)
        {
            // A row is interstate when the reference code differs from the row's code and the
            // row's code is not 9999999. For example, reference 35 with row 33 gives true, row 35
            // gives false, and row 9999999 gives false.
            var interestadual = ufCodigoIbge != percentualEstadual.UfCodigoIbge && percentualEstadual.UfCodigoIbge != 9999999;
            var factory = FluentFactory<UFTributacaoFactory>.Init()
                .SetarUf(percentualEstadual.UfCodigoIbge)
                .SetarPercentualParaNaoContribuinte(percentualEstadual.NaoContribuinte.Morfar(interestadual) as Percentual)
                .SetarPercentualParaContribuinte(percentualEstadual.Contribuinte.Morfar(interestadual) as Percentual)
                .SetarPercentualParaContribuinteSimplesNacional(percentualEstadual.ContribuinteSimplesNacional.Morfar(interestadual) as Percentual)
                .SetarPercentualParaIndustria(percentualEstadual.Industria.Morfar(interestadual) as Percentual)
                .SetarPercentualParaIndustriaSimplesNacional(percentualEstadual.IndustriaSimplesNacional.Morfar(interestadual) as Percentual)
                .SetarPercentualParaPublico(percentualEstadual.Publico.Morfar(interestadual) as Percentual);

            return factory.Criar();
        }

        public static IEnumerable<UFTributacao> MorfarCollection(this IEnumerable<PercentualEstadualConversao> percentuaisEstaduais, int ufCodigoIbge)
        {
            // ToList forces every row to be projected now, so a failing row throws inside this
            // call.
            return percentuaisEstaduais.Select(p => Morfar(p, ufCodigoIbge)).ToList();
        }
    }
}
