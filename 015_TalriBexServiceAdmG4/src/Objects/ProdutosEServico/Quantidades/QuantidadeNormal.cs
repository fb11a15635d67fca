/*
 * Immutable quantity with optional minimum and maximum, both 0 by default; QuantidadeGrade and
 * QuantidadeSerial build on it.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Quantidades
{
    public class QuantidadeNormal
    {
        public QuantidadeNormal(decimal quantidade, decimal quantidadeMinima = 0m, decimal quantidadeMaxima = 0m)
        {
            Quantidade = quantidade;
            QuantidadeMinima = quantidadeMinima;
            QuantidadeMaxima = quantidadeMaxima;
        }

        public decimal Quantidade { get; }

        public decimal QuantidadeMinima { get; }

        public decimal QuantidadeMaxima { get; }

        /// <summary>
        /// A bare decimal converts to a quantity with both limits 0, as grid cell stock uses it.
        /// </summary>
        public static implicit operator QuantidadeNormal(decimal quantidade)
        {
            return new QuantidadeNormal(quantidade, 0, 0);
        }
    }
}
