/*
 * Interest contract: Calcular takes a value, a due date and a base date, Percentual and
 * DiasCarencia expose its settings, and DefinirPercentual takes a new percentage.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros
{
    using System;

    public interface IJuro
    {
        decimal Calcular(decimal valor, DateTime vencimento, DateTime dataBase);

        decimal Percentual { get; }

        int DiasCarencia { get; }

        void DefinirPercentual(decimal percentual);
    }
}
