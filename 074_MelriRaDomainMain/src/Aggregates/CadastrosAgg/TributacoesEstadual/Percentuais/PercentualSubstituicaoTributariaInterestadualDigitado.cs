/*
 * Adds the interstate, internal and poverty-fund interfaces to the typed substitution percentage.
 * Only the interstate and partilha rates are computed; they are fetched through
 * PercentualInterestadualService from Item on each access. The other interface values return zero.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualSubstituicaoTributariaInterestadualDigitado : PercentualSubstituicaoTributariaDigitado, IPercentualInterestadual,
        IPercentualInterno, IPercentualFundoCombatePobreza
    {
        public virtual decimal BaseCalculoFundoCombatePobreza => decimal.Zero;

        /// <summary>
        /// The setter is protected, so only this class or a subclass can change it from its default
        /// of zero.
        /// </summary>
        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }

        public virtual decimal ValorBaseCalculoUFDestinatario => decimal.Zero;

        /// <summary>
        /// The cast throws InvalidCastException when Item does not implement
        /// IItemDocumentoAuxiliarProduto.
        /// </summary>
        public virtual decimal PercentualICMSInterestadual => PercentualInterestadualService.ObterPercentualInterestadual((IItemDocumentoAuxiliarProduto)Item);
        /// <summary>
        /// Looked up from the item's DataHora alone.
        /// </summary>
        public virtual decimal PercentualPartilha => PercentualInterestadualService.ObterPercentualPartilha(((IItem)Item).DataHora);

        public virtual decimal ValorICMSFundoCombatePobreza => decimal.Zero;
        public virtual decimal ValorICMSUFDestinatario => decimal.Zero;
        public virtual decimal ValorICMSUFRemetente => decimal.Zero;
    }
}
