/*
 * Converts a TributacaoIss conversion object into a domain IISS through ISSFactory. It copies the
 * CST code, rate, base-calculation percentage, IRRF rate, IRRF waiver value and fiscal operation
 * reference.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesMunicipais.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting;
using TributacaoIss = TalriBex.Framework.Models.Cadastros.TributacoesMunicipais.Objects.TributacaoIss;

namespace TalriBex.Framework.Projections.TributacoesMunicipais
{
    public static class TributacaoIssProjection
    {
        public static IISS Morfar(this TributacaoIss tributacaoIss)
        {
            // A TributacaoIssNull yields null rather than an IISS, so callers must handle null.
            return tributacaoIss.Is<TributacaoIssNull>()
                ? null
                : FluentFactory<ISSFactory>.Init()
                .SetarCodigoCstISS(tributacaoIss.CodigoCstIss)
                .SetarPercentual(tributacaoIss.Percentual)
                .SetarPercentualBaseCalculo(tributacaoIss.PercentualBaseCalculo)
                .SetarPercentualIrrf(tributacaoIss.PercentualIrrf)
                .SetarValorDispensaIrrf(tributacaoIss.ValorDispensaIrrf)
                .SetarOperacaoFiscalReferencia(tributacaoIss.OperacaoFiscalReferencia)
                .Criar();
        }
    }
}
