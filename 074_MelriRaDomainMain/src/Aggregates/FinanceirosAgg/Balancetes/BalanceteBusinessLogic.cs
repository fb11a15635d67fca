/*
 * Computes trial-balance values over trees of EntityTree records. CriarValoresPorCodigo totals
 * movement values by CodigoUnico. CalcularValor walks each tree from its roots and gives every
 * node its own total plus the totals of the children that the caller's predicate lets roll up.
 * CalcularValoresMensaisBalancete takes per-month item lists and lays the results out as twelve
 * monthly columns plus a yearly sum for each record.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DemonstrativosResultado;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Core;
using System.Runtime.CompilerServices;
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes
{
    internal static class BalanceteBusinessLogic
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<T> CoputarTreeSemPaiFilho<T>(IEnumerable<T> registros)
            where T : EntityTree<T>
        {
            // Each record's Obter() result is concatenated into one list, in input order.
            return registros
                .ToListEmptyWhenNull()
                .SelectMany(q => q.Obter())
                .ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<BalanceteItem> CalcularValoresBalancete<T>(
            IEnumerable<T> raizes,
            IList<T> registros,
            IEnumerable<IItemEntityTreeValor> movimentos,
            Func<T, bool> somaNoRegistroPai)
            where T : EntityTree<T>
        {
            // Movements that share a code are merged into one total before any tree is walked.
            var valoresPorCodigo = CriarValoresPorCodigo(movimentos);
            var valores = new Dictionary<T, decimal>();

            foreach (var registro in raizes.ToListEmptyWhenNull())
            {
                CalcularValor(registro, valoresPorCodigo, somaNoRegistroPai, valores);
            }

            // Every record in registros must be reachable from some root, because the indexer
            // throws when a record was never stored in valores. Inactive records are kept only
            // when their value is positive.
            return registros
                .Select(registro => new BalanceteItem(valores[registro], registro, null))
                .Where(item => item.Entity.Ativo || item.Valor > 0)
                .ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<BalanceteItemAnual> CalcularValoresMensaisBalancete<T>(
            IEnumerable<T> registros,
            IList<List<BalanceteItem>> itensMensais,
            Func<T, bool> isVisivelDre)
            where T : EntityTree<T>
        {
            // Each month's item list becomes its own code-to-total map. There must be at least
            // twelve months, because indexes 0 to 11 are read below.
            var valoresMensais = itensMensais
                .Select(CriarValoresPorCodigo)
                .ToList();

            return registros
                .Select(registro =>
                {
                    // A record with no entry in a month's map gets zero for that month.
                    var valoresMeses = valoresMensais
                        .Select(x => ValorPorCodigo(x, registro.CodigoUnico))
                        .ToArray();

                    return new BalanceteItemAnual(
                        registro.CodigoUnico,
                        registro.Descricao,
                        registro.IsPrincipal,
                        registro.IsUltimoNivel,
                        valoresMeses[0],
                        valoresMeses[1],
                        valoresMeses[2],
                        valoresMeses[3],
                        valoresMeses[4],
                        valoresMeses[5],
                        valoresMeses[6],
                        valoresMeses[7],
                        valoresMeses[8],
                        valoresMeses[9],
                        valoresMeses[10],
                        valoresMeses[11],
                        valoresMeses.Sum(),
                        isVisivelDre(registro));
                })
                .ToList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static decimal CalcularValor<T>(
            T registro,
            IDictionary<string, decimal> valoresPorCodigo,
            Func<T, bool> somaNoRegistroPai,
            IDictionary<T, decimal> valores)
            where T : EntityTree<T>
        {
            // The node's own movements form the starting value. Children are then added after they
            // are fully computed, so parents are finished last. For example, if A has 10 and its
            // children B (5, rolls up) and C (3, does not), then A is 15.
            var valor = ValorPorCodigo(valoresPorCodigo, registro.CodigoUnico);

            foreach (var branch in registro.Branches)
            {
                var valorFilho = CalcularValor(branch, valoresPorCodigo, somaNoRegistroPai, valores);

                if (somaNoRegistroPai(branch))
                {
                    valor += valorFilho;
                }
            }

            // Every visited node is stored, including children that were left out of their
            // parent's sum.
            valores[registro] = valor;
            return valor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dictionary<string, decimal> CriarValoresPorCodigo<TItem>(IEnumerable<TItem> itens)
            where TItem : IItemEntityTreeValor
        {
            // A null sequence gives an empty map, and items with a null code are skipped. Repeated
            // codes add up: for example, "X" 10 and "X" -4 give 6.
            return (itens ?? Enumerable.Empty<TItem>()).Aggregate(
                new Dictionary<string, decimal>(),
                (valores, item) =>
                {
                    if (item.CodigoUnico != null)
                    {
                        valores[item.CodigoUnico] = ValorPorCodigo(valores, item.CodigoUnico) + item.Valor;
                    }

                    return valores;
                });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static decimal ValorPorCodigo(IDictionary<string, decimal> valores, object codigoUnico)
        {
            // A code that is not a string, or that is missing from the map, counts as zero.
            return codigoUnico is string codigo && valores.TryGetValue(codigo, out var valor)
                ? valor
                : 0;
        }
    }
}
