/*
 * Declares the four presumed-credit formula codes and exposes a read-only collection with one
 * instance of each formula, which ObterPorCodigo searches by Codigo.
 */
using MelriRa.Infrastructure.Crosscutting.Model;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido
{
    public static class FormulasCreditoPresumido
    {
        public const int CreditoPresumidoTotalLiquidoItem = 1;
        public const int CreditoPresumidoBaseCalculo = 2;
        public const int CreditoPresumidoValorIcms = 3;
        public const int CreditoPresumidoTotalBruto = 4;

        /// <summary>
        /// Retorna Lista imutavel das Formulas de Credito Presumido
        /// </summary>
        public static IReadOnlyCollection<FormulaCreditoPresumido> Dados
        {
            get
            {
                // A new set of new instances is built on every read, so each caller gets its own
                // collection and each access allocates five objects.
                return new HashSet<FormulaCreditoPresumido>
                {
                    new CreditoPresumidoTotalLiquidoItem(),
                    new CreditoPresumidoBaseCalculo(),
                    new CreditoPresumidoValorIcms(),
                    new CreditoPresumidoTotalBrutoItem()
                };
            }
        }

        public static FormulaCreditoPresumido ObterPorCodigo(int codigo)
        {
            // Returns null when no instance carries the given code, whereas
            // FormulaCreditoPresumidoFactory falls back to a default formula instead.
            return Dados.FirstOrDefault(x => x.Codigo == codigo);
        }
    }
}
