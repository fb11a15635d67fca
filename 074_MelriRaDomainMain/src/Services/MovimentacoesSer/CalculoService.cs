/*
 * Tax amounts are computed here as static decimal helpers, so the exact arithmetic is not hidden
 * inside the commands that use it. Each method multiplies or divides its two inputs and returns a
 * value with two decimal places. Most of them round with MidpointRounding.AwayFromZero. The last
 * method instead truncates and adds a cent only when the third decimal digit is 6 or more.
 */
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    /// <summary>
    /// Realiza os clcuos exatamente da forma que necessitamos.
    /// { Para no escondermos esses calculos dentro dos comandos }
    /// </summary>
    /// <remarks>No heran no momento</remarks>
    public static class CalculoService
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal CalcularBaseCalculoImposto(decimal valorTotal, decimal percentualBaseCalculo)
        {
            // The percentage is applied before dividing by 100, and the result is rounded once.
            // For example, 1000.00 at 41.675% gives 416.75, and 12.345 would round to 12.35.
            return Math.Round((valorTotal * percentualBaseCalculo) / 100, 2, MidpointRounding.AwayFromZero);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal CalcularValorImposto(decimal valorBaseCalculo, decimal percentualImposto)
        {
            // The percentage is scaled to a fraction first. For example, base 200.00 at 12.5%
            // gives 25.00, and a raw 0.125 rounds up to 0.13.
            return Math.Round(valorBaseCalculo * (percentualImposto / 100), 2, MidpointRounding.AwayFromZero);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal CalcularValorImpostoArredondarParaDuasCasasDecimaisPraCimaQuandoTerceiroDigitoForCinco(decimal valorBaseCalculo, decimal percentualImposto)
        {
            // Exact halves round away from zero. For example, base 10.00 at 1.25% gives 0.125,
            // which becomes 0.13.
            return Math.Round(valorBaseCalculo * (percentualImposto / 100), 2, MidpointRounding.AwayFromZero);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal CalcularValorImpostoUnidade(decimal quantidade, decimal valorImpostoUnidade)
        {
            return Math.Round(quantidade * valorImpostoUnidade, 2, MidpointRounding.AwayFromZero);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal CalcularQuantidadeBaseadoNoImpostoPorUnidade(decimal valorImposto, decimal valorImpostoUnidade)
        {
            // Decimal division by a zero valorImpostoUnidade throws DivideByZeroException.
            return Math.Round(valorImposto / valorImpostoUnidade, 2, MidpointRounding.AwayFromZero);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal CalcularValorImpostoArredondarParaDuasCasasDecimaisPraCimaQuandoTerceiroDigitoForSeis(decimal valorBaseCalculo, decimal percentualImposto)
        {
            var valorProdutoVezesPercentual = (valorBaseCalculo * percentualImposto / 100);

            // Truncation keeps two decimals without rounding. For example, base 10.00 at 12.36%
            // gives 1.236, which becomes 1.23.
            var valorImposto = Math.Truncate((valorProdutoVezesPercentual * 100)) / 100;

            // Continuing that example, 1.236 * 1000 = 1236 as an int, so 1236 % 10 = 6.
            var terceiroDigito = ((int)(valorProdutoVezesPercentual * 1000)) % 10;

            // A 6 lifts 1.23 to 1.24, but a 5 (as in 1.235) leaves 1.23.
            if (terceiroDigito >= 6)
                return valorImposto + 0.01M;


            return valorImposto;
        }
    }
}
