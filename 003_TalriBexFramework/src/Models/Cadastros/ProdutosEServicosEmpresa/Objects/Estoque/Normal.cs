/*
 * Normal is the basic stock record: an id plus current, maximum and minimum quantities, fixed at
 * construction. Null quantities become 0. Grade, Lote and Serial extend it, and NormalNull is the
 * all-zero form with an empty id.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque
{
    public class NormalNull : Normal
    {
        public NormalNull() : base(
            0m, 0m, 0m,
            "")
        {
        }
    }

    public class Normal
    {
        /// <summary>
        /// Example: Normal(null, 10m, null) gives Quantidade 0, QuantidadeMaxima 10 and
        /// QuantidadeMinima 0. The id defaults to an empty string.
        /// </summary>
        public Normal(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima, string id = "")
        {
            Id = id;
            Quantidade = quantidade ?? 0m;
            QuantidadeMaxima = quantidadeMaxima ?? 0m;
            QuantidadeMinima = quantidadeMinima ?? 0m;
        }

        public string Id { get; }
        public decimal Quantidade { get; }
        public decimal QuantidadeMaxima { get; }
        public decimal QuantidadeMinima { get; }
    }
}
