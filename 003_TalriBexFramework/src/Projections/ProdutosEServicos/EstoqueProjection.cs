/*
 * Converts a stock model, either a plain Normal or a Lote, Grade or Serial variant, into a domain
 * Estoque. The variant decides which item collection is filled and which TipoEstoque is set, and
 * the estoqueMovimentacao flag picks the typing rules.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Grade = TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque.Grade;
using Lote = TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque.Lote;
using Normal = TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque.Normal;
using Serial = TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque.Serial;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class EstoqueProjection
    {
        public static Estoque Morfar(this Normal normal, bool estoqueMovimentacao = false)
        {
            // Fractional sale is always enabled. Each as cast is null unless the input is that
            // variant, so only the matching collection is projected and the others are passed as
            // null.
            var estoque = FluentFactory<EstoqueFactory>.Init()
                .SetarId(normal.Id)
                .SetarPermiteVendaFracionada(true)
                .SetarQuantidade(normal.Quantidade)
                .SetarLotes((normal as Lote)?.Itens.MorfarCollection())
                .SetarGrades((normal as Grade)?.Itens.MorfarCollection())
                .SetarSeriais((normal as Serial)?.Itens.MorfarCollection())
                .SetarQuantidadeMaxima(normal.QuantidadeMaxima)
                .SetarQuantidadeMinima(normal.QuantidadeMinima)
                .SetarTipo(estoqueMovimentacao ? ObterTipoMovimentacao(normal) : ObterTipo(normal)).Criar();

            return estoque;
        }

        /// <summary>
        /// Checks run Serial, then Grade, then Lote, and the first match wins; anything else is
        /// Normal.
        /// </summary>
        private static TipoEstoque ObterTipo(Normal normal)
        {
            if (normal.Is<Serial>())
                return TipoEstoque.NumeroSerial;

            if (normal.Is<Grade>())
                return TipoEstoque.Grade;

            if (normal.Is<Lote>())
                return TipoEstoque.Lote;

            return TipoEstoque.Normal;
        }
        
        /// <summary>
        /// Serial and Lote count only when they hold at least one item. A Lote with zero items
        /// gives Normal here but Lote from ObterTipo. Grade counts even when empty.
        /// </summary>
        private static TipoEstoque ObterTipoMovimentacao(Normal normal)
        {
            if (normal.Is<Serial>() && normal.To<Serial>().Itens.Any())
                return TipoEstoque.NumeroSerial;

            if (normal.Is<Grade>())
                return TipoEstoque.Grade;

            if (normal.Is<Lote>() && normal.To<Lote>().Itens.Any())
                return TipoEstoque.Lote;

            return TipoEstoque.Normal;
        }
    }
}
