/*
 * Converts a conversion-model Percentual into the domain IPercentual built by PercentualFactory.
 * It copies the tax situation code, fiscal operation reference and goods origin, the ICMS, base,
 * MVA, ST, deferral, Simples Nacional and poverty-fund percentages, and the interstate flag
 * supplied by the caller.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using Percentual = TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Objects.Percentual;

namespace TalriBex.Framework.Projections.TributacoesEstaduais
{
    public static class PercentualProjection
    {
        public static IPercentual Morfar(this Percentual percentual, bool interestadual)
        {
            // A PercentualNull input yields null instead of an object, so callers must accept
            // null.
            return percentual.Is<PercentualNull>()
                ? null
                : FluentFactory<PercentualFactory>.Init()
                .SetarCodigoSituacaoTributaria(percentual.SituacaoTributaria.CodigoSituacaoTributaria)
                .SetarOperacaoFiscalReferencia(percentual.OperacaoFiscalReferencia)
                .SetarCodigoOrigemMercadoria(percentual.CodigoOrigemMercadoria)
                .SetarObservacao(percentual.Observacao)
                .SetarPercentualIcms(percentual.PercentualIcms)
                .SetarPercentualBaseCalculo(percentual.PercentualBaseCalculo)
                .SetarPercentualMva(percentual.PercentualMva)
                .SetarPercentualInterno(percentual.PercentualInterno.Valor)
                .SetarPercentualBaseCalculoSt(percentual.PercentualBaseCalculoSt)
                .SetarPercentualDiferimento(percentual.PercentualDiferimento)
                .SetarPercentualSimplesNacional(percentual.PercentualCreditoSimples)
                .SetarModalidadeBaseCalculo(percentual.ModalidadeBaseCalculo.ObterCodigoEnum())
                .SetarModalidadeBaseCalculoSt(percentual.ModalidadeBaseCalculoSt.ObterCodigoEnum())
                .SetarPercentualFundoCombatePobreza(percentual.PercentualFundoCombatePobreza)
                .SetarPercentualFundoCombatePobrezaStInterno(percentual.PercentualFundoCombatePobrezaSt)
                .SetarInterestadual(interestadual)
                .Criar();
        }
    }
}
