/*
 * Extends the typed desonerated substitution percentage with the interstate, internal and
 * poverty-fund interfaces. The interstate and partilha rates are looked up through
 * PercentualInterestadualService from Item on every read. The fund base, the fund value and both
 * state ICMS values are fixed at zero.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualSubstituicaoTributariaDesoneradoInterestadualDigitado : PercentualSubstituicaoTributariaDesoneradoDigitado, IPercentualInterestadual,
        IPercentualInterno, IPercentualFundoCombatePobreza
    {
        public virtual decimal BaseCalculoFundoCombatePobreza => decimal.Zero;

        /// <summary>
        /// Stays zero unless this class or a subclass sets it.
        /// </summary>
        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }

        public virtual decimal ValorBaseCalculoUFDestinatario => decimal.Zero;

        /// <summary>
        /// Item must implement IItemDocumentoAuxiliarProduto, or this cast throws
        /// InvalidCastException.
        /// </summary>
        public virtual decimal PercentualICMSInterestadual => PercentualInterestadualService.ObterPercentualInterestadual((IItemDocumentoAuxiliarProduto)Item);
        /// <summary>
        /// The partilha rate depends only on the item's DataHora.
        /// </summary>
        public virtual decimal PercentualPartilha => PercentualInterestadualService.ObterPercentualPartilha(((IItem)Item).DataHora);

        public virtual decimal ValorICMSFundoCombatePobreza => decimal.Zero;
        public virtual decimal ValorICMSUFDestinatario => decimal.Zero;
        public virtual decimal ValorICMSUFRemetente => decimal.Zero;
    }
}
