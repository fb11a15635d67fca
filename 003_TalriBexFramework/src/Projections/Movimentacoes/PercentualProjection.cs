/*
 * Converts a movement's tax percentage item into a domain percentage, choosing between two
 * factories. When calculadoPeloSistema is true, PercentualFactory receives rates, calculation
 * modes, classification fields and the interstate flag. When it is false,
 * PercentualDigitadoFactory receives the same rates plus the stored amounts, including base
 * values, ICMS value, ST value, Simples credit, operation value and deferred value.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Estaduais;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Estaduais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class PercentualProjection
    {
        /// <summary>
        /// The item is cast with as PercentualItem, so any other IPercentualItem implementation
        /// becomes null. The first member access in either path would then throw a
        /// NullReferenceException.
        /// </summary>
        public static IPercentual Morfar(this IPercentualItem percentualItem, bool calculadoPeloSistema)
        {
            // A false flag selects the typed path; its IPercentualDigitado result is returned
            // through the IPercentual return type.
            if (!calculadoPeloSistema)
                return MorfarDigitado(percentualItem as PercentualItem);

            return MorfarCalculadoPeloSistema(percentualItem as PercentualItem);
        }

        /// <summary>
        /// ModalidadeBaseCalculo and ModalidadeBaseCalculoSt are passed as int, SituacaoTributaria
        /// contributes only its code, and PercentualInterno contributes only its Valor.
        /// PercentualFundoCombatePobreza goes to SetarPercentualFundoCombatePobreza here, while the
        /// typed path uses the Interno setter. Interestadual is set only on this path.
        /// </summary>
        private static IPercentual MorfarCalculadoPeloSistema(PercentualItem percentualItem)
        {
            return FluentFactory<PercentualFactory>.Init()
                .SetarCodigoSituacaoTributaria(percentualItem.SituacaoTributaria.CodigoSituacaoTributaria)
                .SetarOperacaoFiscalReferencia(percentualItem.OperacaoFiscalReferencia)
                .SetarCodigoOrigemMercadoria(percentualItem.CodigoOrigemMercadoria)
                .SetarObservacao(percentualItem.Observacao)
                .SetarModalidadeBaseCalculo((int)percentualItem.ModalidadeBaseCalculo)
                .SetarPercentualIcms(percentualItem.PercentualIcms)
                .SetarModalidadeBaseCalculoSt((int)percentualItem.ModalidadeBaseCalculoSt)
                .SetarPercentualBaseCalculo(percentualItem.PercentualBaseCalculo)
                .SetarPercentualBaseCalculoSt(percentualItem.PercentualBaseCalculoSt)
                .SetarPercentualMva(percentualItem.PercentualMva)
                .SetarPercentualInterno(percentualItem.PercentualInterno.Valor)
                .SetarPercentualDiferimento(percentualItem.PercentualDiferimento)
                .SetarPercentualSimplesNacional(percentualItem.PercentualCreditoSimples)
                .SetarPercentualFundoCombatePobreza(percentualItem.PercentualFundoCombatePobreza)
                .SetarPercentualFundoCombatePobrezaStInterno(percentualItem.PercentualFundoCombatePobrezaSt)
                .SetarInterestadual(percentualItem.Interestadual)
                .Criar();
        }

        /// <summary>
        /// Starts with the same classification and rate setters as the computed path, with the two
        /// base-rate setters in swapped order. It then adds the amounts: ValorBaseCalculo, Valor as
        /// the ICMS value, PercentualReducaoBaseCalculo, ValorBaseCalculoSt, ValorCreditoSimples,
        /// ValorSt, ValorOperacao and ValorDiferido. Interestadual is not passed on this path.
        /// </summary>
        private static IPercentualDigitado MorfarDigitado(PercentualItem percentualItem)
        {
            return FluentFactory<PercentualDigitadoFactory>.Init()
                .SetarCodigoSituacaoTributaria(percentualItem.SituacaoTributaria.CodigoSituacaoTributaria)
                .SetarOperacaoFiscalReferencia(percentualItem.OperacaoFiscalReferencia)
                .SetarCodigoOrigemMercadoria(percentualItem.CodigoOrigemMercadoria)
                .SetarObservacao(percentualItem.Observacao)
                .SetarModalidadeBaseCalculo((int)percentualItem.ModalidadeBaseCalculo)
                .SetarPercentualIcms(percentualItem.PercentualIcms)
                .SetarModalidadeBaseCalculoSt((int)percentualItem.ModalidadeBaseCalculoSt)
                .SetarPercentualBaseCalculoSt(percentualItem.PercentualBaseCalculoSt)
                .SetarPercentualBaseCalculo(percentualItem.PercentualBaseCalculo)
                .SetarPercentualMva(percentualItem.PercentualMva)
                .SetarPercentualInterno(percentualItem.PercentualInterno.Valor)
                .SetarPercentualDiferimento(percentualItem.PercentualDiferimento)
                .SetarPercentualSimplesNacional(percentualItem.PercentualCreditoSimples)
                .SetarValorBaseCalculo(percentualItem.ValorBaseCalculo)
                .SetarValorIcms(percentualItem.Valor)
                .SetarPercentualReducaoBaseCalculo(percentualItem.PercentualReducaoBaseCalculo)
                .SetarValorBaseCalculoSt(percentualItem.ValorBaseCalculoSt)
                .SetarValorCreditoSimplesNacional(percentualItem.ValorCreditoSimples)
                .SetarValorSubstituicaoTributaria(percentualItem.ValorSt)
                .SetarPercentualFundoCombatePobrezaInterno(percentualItem.PercentualFundoCombatePobreza)
                .SetarPercentualFundoCombatePobrezaStInterno(percentualItem.PercentualFundoCombatePobrezaSt)
                .SetarValorOperacao(percentualItem.ValorOperacao)
                .SetarValorDiferido(percentualItem.ValorDiferido)
                .Criar();
        }
    }
}
