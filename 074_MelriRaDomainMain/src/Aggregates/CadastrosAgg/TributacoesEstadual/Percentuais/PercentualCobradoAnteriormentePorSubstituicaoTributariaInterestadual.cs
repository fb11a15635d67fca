/*
 * Adds the interstate interface to the retained-ST percentual. Its base, FCP and UF-share amounts
 * are fixed at zero. The interstate and partilha percentages are looked up through
 * PercentualInterestadualService on each read, using the stored item.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualCobradoAnteriormentePorSubstituicaoTributariaInterestadual : PercentualCobradoAnteriormentePorSubstituicaoTributaria, IPercentualInterestadual
    {
        public virtual decimal BaseCalculoFundoCombatePobreza { get { return 0; } }
        public virtual decimal PercentualFundoCombatePobreza { get; protected set; }
        public virtual decimal PercentualInterno { get; protected set; }
        public virtual decimal ValorBaseCalculoUFDestinatario { get { return 0; } }
        public virtual decimal PercentualICMSInterestadual { get { return PercentualInterestadualService.ObterPercentualInterestadual(Item); } }
        /// <summary>
        /// Reads Item.DataHora directly, so SetarItem must have been called first.
        /// PercentualICMSInterestadual instead hands the whole item to the service.
        /// </summary>
        public virtual decimal PercentualPartilha { get { return PercentualInterestadualService.ObterPercentualPartilha(Item.DataHora); } }
        public virtual decimal ValorICMSFundoCombatePobreza { get { return 0.00M; } }
        public virtual decimal ValorICMSUFDestinatario { get { return 0.00M; } }
        public virtual decimal ValorICMSUFRemetente { get { return 0.00M; } }
    }
}
