/*
 * Extends the generic ParcelaPagamento write repository with parameterless calls that add
 * fantasia, valor and referencia search information, or recreate that information.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    using Infrastructure.Data.Core.Interfaces;
    using Parcelas.Pagamentos;

    public interface IParcelaPagamentoRepositoryWrite :
        IRepositoryWrite<ParcelaPagamento>
    {
        void AdicionarFantasiaInformacoesPesquisaParcela();

        void AdicionarValorInformacoesPesquisaParcela();

        void AdicionarReferenciaInformacoesPesquisaParcela();

        void RecriarInformacoesPesquisaParcela();
    }
}
