/*
 * Read repository for any Parcela subtype T, with queries driven by an ISpecification over T. The
 * totals and history queries are asynchronous, while the cash-flow item and previous-balance
 * queries return synchronously.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    using System.Collections.Generic;
    using Infrastructure.Data.Core.Interfaces;
    using Parcelas;
    using System.Threading.Tasks;
    using FluxosCaixa;
    using Cheques;

    public interface IParcelaRepositoryRead<T> : IRepositoryRead<T> where T : Parcela
    {
        /// <summary>
        /// informacao is optional and defaults to null.
        /// </summary>
        Task<TotalParcelas> ObterTotais(ISpecification<T> specification, string informacao = null);

        Task<IEnumerable<HistoricoParcela>> ObterHistoricosParcela(ISpecification<T> specification);

        IEnumerable<FluxoCaixaItemValor> ObterItensFluxoCaixa(ISpecification<T> specification);

        /// <summary>
        /// This overload takes a specification over a Cheque subtype instead of T, yet yields the
        /// same FluxoCaixaItemValor type.
        /// </summary>
        IEnumerable<FluxoCaixaItemValor> ObterItensFluxoCaixa<TCheque>(ISpecification<TCheque> specification)
            where TCheque : Cheque;

        decimal ObterValorSaldoAnteriorFluxoCaixa(ISpecification<T> specification);
    }
}
