/*
 * Carries one item's import-tax amounts exactly as the caller supplies them: calculation base,
 * customs expenses, tax value and IOF. No conversion or validation happens. The setters are
 * private, so the values do not change after construction.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
    public class ItemImpostoImportacao
    {
        public ItemImpostoImportacao(decimal valorBaseCalculo, decimal valorDespesaAduaneira, decimal valor, decimal valorIof)
        {
            ValorBaseCalculo = valorBaseCalculo;
            ValorDespesaAduaneira = valorDespesaAduaneira;
            Valor = valor;
            ValorIof = valorIof;
        }
        public decimal ValorBaseCalculo { get; private set; }
        public decimal ValorDespesaAduaneira { get; private set; }
        public decimal Valor { get; private set; }
        public decimal ValorIof { get; private set; }
    }
}
