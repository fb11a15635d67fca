/*
 * Maps an indicator string to an IndicadorArredondamentoTruncamento implementation.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.IndicadoresArredondamentoTruncamento
{
    public class IndicadorArredondamentoTruncamentoFactory
    {
        public virtual IndicadorArredondamentoTruncamento Criar(string indicador)
        {
            // Only "T" in either case gives Truncamento; null, empty or any other text falls back
            // to Arredondamento.
            if (!string.Equals(indicador, "T", System.StringComparison.OrdinalIgnoreCase))
                return new Arredondamento();

            return new Truncamento();
        }
    }
}
