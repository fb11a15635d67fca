namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    using CadastrosAgg.Pessoas;
    using CentrosCusto;
    using Contas;
    using Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
    using Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
    using MongoDB.Bson;
    using PlanosConta;

    /// <summary>
    /// Settled entry of an installment, with its value, fee and accounting destination.
    /// </summary>
    public interface IHistoricoQuitado
    {
        decimal Valor { get; }

        decimal ValorTaxa { get; }

        /// <summary>
        /// Caso seja recebimento, é a espécie que a parcela original foi gerada, na quitação da parcela, caso por dinheiro vai ser em dinheiro.
        /// Ela será null caso esse pagamento não seja dinheiro.
        /// </summary>
        EspeciePagamento EspeciePagamento { get; }

        PlanoConta PlanoConta { get; }

        CentroCusto CentroCusto { get; }

        Conta Conta { get; }

        Pessoa Empresa { get; }

        Situacao Situacao { get; }
    }

    /// <summary>
    /// Partial settlement, which keeps a link to the original installment it came from.
    /// </summary>
    public interface IHistoricoQuitadoParcial : IHistoricoQuitado
    {
        ObjectId ParcelaOriginalReferencia { get; }
    }
}
