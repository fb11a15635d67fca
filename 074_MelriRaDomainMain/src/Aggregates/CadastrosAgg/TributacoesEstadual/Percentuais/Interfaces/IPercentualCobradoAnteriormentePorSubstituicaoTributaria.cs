/*
 * Holds the amounts and rates for tax collected earlier by substitution: retained base and value,
 * destination value, effective base and rate, and substitute value. Setters for some of these
 * amounts, plus ObterItem, show that the values are filled in after construction. Callers set them
 * and then read the computed getters.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualCobradoAnteriormentePorSubstituicaoTributaria
    {
        decimal PercentualFundoCombatePobrezaStInterno { get; }
        decimal ValorFundoCombatePobrezaStInterno { get; }
        decimal BaseCalculoStRetido { get; }
        /// <summary>
        /// Read here, and filled through SetarValorStRetido below.
        /// </summary>
        decimal ValorIcmsStRetido { get; }
        decimal ValorIcmsStDestino { get; }
        decimal PercentualSubstituicaoTributaria { get; }
        decimal PercentualSomaSubstituicaoTributariaFcp { get; }
        decimal PercentualBaseCalculoIcmsEfetivo { get; }
        decimal PercentualReducaoBaseCalculoIcmsEfetivo { get; }
        /// <summary>
        /// BaseCalculoIcmsEfetivo and ValorIcmsEfetivo have no setter here, so implementations
        /// derive them, while their percentages come from the two setters at the end.
        /// </summary>
        decimal BaseCalculoIcmsEfetivo { get; }
        decimal PercentualIcmsEfetivo { get; }
        decimal ValorIcmsEfetivo { get; }
        decimal ValorIcmsSubstituto { get; }

        void SetarBaseCalculoStRetido(decimal baseCalculoSt);
        void SetarValorStRetido(decimal valorSt);
        void SetarValorIcmsSubstituto(decimal valorIcmsSubstituto);
        /// <summary>
        /// Returns the item the percentage is tied to, which IPercentual assigns through SetarItem.
        /// </summary>
        IItemDocumentoAuxiliarProduto ObterItem();
        /// <summary>
        /// These setters are for the base and rate only; the matching amount getters above have no
        /// setters.
        /// </summary>
        void SetarPercentualBaseCalculoIcmsEfetivo(decimal percentualBaseCalculoIcmsEfetivo);
        void SetarPercentualIcmsEfetivo(decimal percentualIcmsEfetivo);
    }
}
