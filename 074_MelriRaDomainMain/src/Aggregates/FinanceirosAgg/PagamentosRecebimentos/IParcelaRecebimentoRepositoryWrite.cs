/*
 * Extends the generic ParcelaRecebimento write repository with parameterless calls that add valor
 * and fantasia search information, fill the emission date, or recreate the search information.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    using Infrastructure.Data.Core.Interfaces;
    using Parcelas.Recebimentos;

    public interface IParcelaRecebimentoRepositoryWrite :
        IRepositoryWrite<ParcelaRecebimento>
    {
        void AdicionarValorInformacoesPesquisaParcela();

        void AdicionarFantasiaInformacoesPesquisaParcela();

        void PreencherDataEmissao();

        void RecriarInformacoesPesquisaParcela();
    }
}
