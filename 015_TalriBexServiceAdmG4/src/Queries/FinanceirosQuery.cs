/*
 * Gives static entry points for the financial query builders. Receber and Pagar hand off to their
 * own query classes, building a new instance on each access. PlanoConta and CentroCusto build
 * their SqlSelect directly here.
 */
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.ServiceAdmG4.Objects.CentroCustos;
using TalriBex.ServiceAdmG4.Objects.Financeiro;
using TalriBex.ServiceAdmG4.Objects.PlanoContas;
using TalriBex.ServiceAdmG4.Queries.Financeiros;

namespace TalriBex.ServiceAdmG4.Queries
{
    public class FinanceirosQuery
    {
        #region PlanoConta

        public static SqlSelect<Contas> PlanoConta => new SqlSelect<Contas>("");

        #endregion

        #region CentroCusto

        public static SqlSelect<CenCusto> CentroCusto => new SqlSelect<CenCusto>("");

        #endregion

        #region Receber

        /// <summary>
        /// A new ReceberQuery is built per access, so every caller gets its own SqlSelect.
        /// </summary>
        public static SqlSelect<Receber> Receber => new ReceberQuery().SqlQuery();

        #endregion

        #region Pagar

        /// <summary>
        /// This works like Receber: each read of Pagar builds a fresh PagarQuery and SqlSelect.
        /// </summary>
        public static SqlSelect<Pagar> Pagar => new PagarQuery().SqlQuery();

        #endregion
    }
}
