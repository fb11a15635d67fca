/*
 * Immutable quantity with optional minimum and maximum that default to zero. The implicit
 * conversion lets a plain decimal stand where a QuantidadeNormal is expected, so 5m becomes
 * Quantidade 5 with both bounds 0.
 */
namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class QuantidadeNormal
    {
        public QuantidadeNormal(decimal quantidade, decimal quantidadeMinima = 0, decimal quantidadeMaxima = 0)
        {
            Quantidade = quantidade;
            QuantidadeMinima = quantidadeMinima;
            QuantidadeMaxima = quantidadeMaxima;
        }

        public decimal Quantidade { get; }
        public decimal QuantidadeMinima { get; }
        public decimal QuantidadeMaxima { get; }

        public static implicit operator QuantidadeNormal(decimal quantidade)
        {
            return new QuantidadeNormal(quantidade);
        }
    }
}
