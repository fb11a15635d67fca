/*
 * Abstract parent of the payment-form options. Besides the code and description passed to
 * CodigoDescricao, every subclass must map itself to a value of the separate crosscutting enum.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresFormaPagamento
{
    public abstract class IndicadorFormaPagamento : CodigoDescricao
    {
        /// <summary>
        /// Abstract, so each concrete option is forced to name its fiscal-bookkeeping enum value;
        /// the full namespace avoids a clash with this class's own name.
        /// </summary>
        public abstract Infrastructure.Crosscutting.Enum.IndicadorFormaPagamento FormaPagamentoEscrituracaoFiscal { get; }

        public IndicadorFormaPagamento(int id, string descricao) : base(id, descricao)
        { }
    }
}
