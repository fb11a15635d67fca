/*
 * Models an interstate tax-substitution percentage that also fulfils the interstate, internal and
 * poverty-fund percentage contracts. The interstate ICMS rate and the sharing percentage are
 * looked up through PercentualInterestadualService on each read, while the fund base, destination
 * base and every ICMS value getter returns 0.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualSubstituicaoTributariaInterestadual : PercentualSubstituicaoTributaria, IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        public virtual decimal BaseCalculoFundoCombatePobreza
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Only this class or its subclasses can assign this value.
        /// </summary>
        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }
        public virtual decimal ValorBaseCalculoUFDestinatario
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Computed from the inherited Item on every read, so Item must be set before access.
        /// </summary>
        public virtual decimal PercentualICMSInterestadual => PercentualInterestadualService.ObterPercentualInterestadual(Item);
        /// <summary>
        /// Only the item's DataHora is passed, so the sharing percentage varies by date alone.
        /// </summary>
        public virtual decimal PercentualPartilha => PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora);
        public virtual decimal ValorICMSFundoCombatePobreza
        {
            get
            {
                return 0;
            }
        }
        public virtual decimal ValorICMSUFDestinatario
        {
            get
            {
                return 0;
            }
        }
        public virtual decimal ValorICMSUFRemetente
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// No field is set here, so PercentualFundoCombatePobreza starts at 0.
        /// </summary>
        public PercentualSubstituicaoTributariaInterestadual()
            : base()
        {
        }
    }
}
