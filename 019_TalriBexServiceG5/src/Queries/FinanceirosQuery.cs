/*
 * Groups the SELECT builders for financial records: chart of accounts, cost centres, payment
 * forms, accounts, commissions, payables and receivables, and account movements. Each property
 * creates its query class from the Financeiro namespace and returns a new SqlQuery result on every
 * read.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceG5.Objects.CentrosCusto;
using TalriBex.ServiceG5.Objects.Comissoes;
using TalriBex.ServiceG5.Objects.Contas;
using TalriBex.ServiceG5.Objects.ContaMovimentacoes;
using TalriBex.ServiceG5.Objects.FormasPagamento;
using TalriBex.ServiceG5.Objects.PagamentosERecebimentos;
using TalriBex.ServiceG5.Objects.PlanosConta;
using TalriBex.ServiceG5.Queries.Financeiro;

namespace TalriBex.ServiceG5.Queries
{
    public class FinanceirosQuery
    {
        public static SqlSelect<PlanoDeConta> PlanoDeConta => new PlanoDeContaQuery().SqlQuery();

        /// <summary>
        /// The property is named CentroCusto, without the "De" that its type and builder
        /// CentroDeCusto use, so callers must use the name exactly as written here.
        /// </summary>
        public static SqlSelect<CentroDeCusto> CentroCusto => new CentroDeCustoQuery().SqlQuery();

        public static SqlSelect<FormaPagamento> FormaPagamento => new FormaPagamentoQuery().SqlQuery();

        public static SqlSelect<Conta> Conta => new ContaQuery().SqlQuery();

        public static SqlSelect<Comissao> Comissao => new ComissaoQuery().SqlQuery();

        public static SqlSelect<PagarReceber> PagarReceber => new PagarReceberQuery().SqlQuery();

        public static SqlSelect<ContaMovimentacao> ContaMovimentacao => new ContaMovimentacaoQuery().SqlQuery();
    }
}
