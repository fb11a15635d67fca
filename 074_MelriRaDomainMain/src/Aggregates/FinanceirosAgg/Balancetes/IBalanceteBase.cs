/*
 * Trial balance period and scope: start and end dates, a consolidated flag, and the company and
 * account references as strings.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes
{
    public interface IBalanceteBase
    {
        DateTime DataInicial { get; }
        DateTime DataFinal { get; }
        bool Consolidado { get; }
        string EmpresaReferencia { get; }
        string ContaReferencia { get; }
    }
}
