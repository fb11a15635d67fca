/*
 * Gives the typed Simples Nacional substitution percentage the interstate, internal and
 * poverty-fund interfaces. On each read, PercentualInterestadualService supplies the interstate
 * and partilha rates from Item. The fund base, the fund value and the ICMS values for both states
 * are always zero.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualSubstituicaoTributariaSimplesNacionalInterestadualDigitado : PercentualSubstituicaoTributariaSimplesNacionalDigitado,
        IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        public virtual decimal BaseCalculoFundoCombatePobreza => decimal.Zero;

        /// <summary>
        /// Reads as zero until this class or a subclass assigns it.
        /// </summary>
        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }

        public virtual decimal ValorBaseCalculoUFDestinatario => decimal.Zero;

        /// <summary>
        /// Throws InvalidCastException if Item is not an IItemDocumentoAuxiliarProduto.
        /// </summary>
        public virtual decimal PercentualICMSInterestadual => PercentualInterestadualService.ObterPercentualInterestadual((IItemDocumentoAuxiliarProduto)Item);
        /// <summary>
        /// Only the item's DataHora selects the partilha rate.
        /// </summary>
        public virtual decimal PercentualPartilha => PercentualInterestadualService.ObterPercentualPartilha(((IItem)Item).DataHora);

        public virtual decimal ValorICMSFundoCombatePobreza => decimal.Zero;
        public virtual decimal ValorICMSUFDestinatario => decimal.Zero;
        public virtual decimal ValorICMSUFRemetente => decimal.Zero;
    }
}
