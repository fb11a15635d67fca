/*
 * Abstract table price line whose price, commission percentage, table reference and description
 * are readonly fields, while Hash keeps a setter open to subclasses.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    public abstract class ItemTabela : IHash
    {
        private readonly decimal _preco;
        private readonly decimal _percentualComissaoItem;
        private readonly ObjectId _tabelaPrecoReferencia;
        private readonly string _tabelaPrecoDescricao;

        public virtual decimal Preco => _preco;
        public virtual decimal PercentualComissaoItem => _percentualComissaoItem;
        public virtual string Hash { get; protected set; }
        public virtual ObjectId TabelaPrecoReferencia => _tabelaPrecoReferencia;
        public virtual string TabelaPrecoDescricao => _tabelaPrecoDescricao;
        /// <summary>
        /// Recomputed on every read by wrapping this item in a ChavePaf with the
        /// ChavePafP2ItemTabelaPrecoCalculadoLayout; the outcome is not cached.
        /// </summary>
        public virtual bool ChavePafValida => new ChavePaf<ItemTabela, ChavePafP2ItemTabelaPrecoCalculadoLayout>(this).IsValid;

        /// <summary>
        /// Only this constructor fills the readonly fields; the parameterless one leaves price and
        /// commission at zero, the reference at its default and the description null.
        /// </summary>
        protected ItemTabela(decimal preco, string hash, ObjectId tabelaPrecoReferencia, string tabelaPrecoDescricao, decimal percentualComissaoItem) { _preco = preco; Hash = hash; _tabelaPrecoReferencia = tabelaPrecoReferencia; _tabelaPrecoDescricao = tabelaPrecoDescricao; _percentualComissaoItem = percentualComissaoItem; }

        public ItemTabela() { }
    }
}
