/*
 * Computes per-product profit figures from a sequence of fiscal document items, splitting them by
 * type into entry items and exit items. Every property re-enumerates the items on each read and
 * nothing is cached. ToList groups a mixed sequence by product reference and wraps each group in
 * its own instance, whose properties then describe a single product.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg
{
    public class LucroMovimentacaoProduto
    {
        private readonly IEnumerable<IItemDocumentoFiscalProduto> _itens;

        public LucroMovimentacaoProduto(IEnumerable<IItemDocumentoFiscalProduto> itens)
        {
            _itens = itens;
        }

        public virtual string CodigoInterno
        {
            // Reads the product of the last item, so the sequence must be non-empty, because Last
            // throws otherwise.
            get { return _itens.Last().Produto.CodigoInterno; }
        }

        public virtual string Descricao
        {
            get { return _itens.Last().Produto.Descricao; }
        }

        public virtual decimal QuantidadeEntrada
        {
            get
            {
                return _itens.Where(y => y is IItemEntradaProduto).Sum(z => z.Quantidade);
            }
        }

        public virtual decimal PrecoCustoMedio
        {
            get
            {
                if (!_itens.Any(y => y is IItemEntradaProduto))
                    return 0M;

                // Plain mean of unit prices, not weighted by quantity. For example, 10 units at 2
                // plus 1 unit at 5 gives 3.5.
                return _itens.Where(y => y is IItemEntradaProduto).Average(z => z.PrecoUnitario);
            }
        }

        public virtual decimal CustoTotal
        {
            get
            {
                return _itens.Where(y => y is IItemEntradaProduto).Sum(z => z.TotalBruto);
            }
        }

        public virtual decimal QuantidadeSaida
        {
            get 
            {
                return _itens.Where(y => y is IItemSaidaProduto).Sum(z => z.Quantidade);
            }
        }

        public virtual decimal PrecoVendaMedio
        {
            get
            {
                // Exit items with zero or negative quantity are excluded here and in the average,
                // which keeps the per-item division below from dividing by zero.
                if (!_itens.Any(y => y is IItemSaidaProduto && (y.Quantidade > 0)))
                    return 0M;
                return _itens.Where(y => y is IItemSaidaProduto && (y.Quantidade > 0)).Average(z => z.TotalLiquido / z.Quantidade);
            }
        }

        public virtual decimal VendaTotal
        {
            get
            {
                return _itens.Where(y => y is IItemSaidaProduto).Sum(z => z.TotalLiquido);
            }
        }
        
        public virtual decimal EstoqueFinal
        {
            get
            {
                return this.QuantidadeEntrada - this.QuantidadeSaida;
            }
        }
        
        public virtual decimal Lucro
        {
            get
            {
                // The guard prevents division by zero when there are no sales.
                if (this.VendaTotal <= 0)
                    return 0M;
                // Gives the margin as a percentage of sales. For example, sales of 200 and cost of
                // 150 give 25.
                return ((this.VendaTotal - this.CustoTotal) * 100) / this.VendaTotal;
            }
        }

        public virtual IEnumerable<LucroMovimentacaoProduto> ToList()
        {
            // The query is deferred, so grouping runs each time the result is enumerated.
            return this._itens
                .GroupBy(item => item.Produto.ProdutoServicoReferencia)
                    .Select(x => new LucroMovimentacaoProduto(x));
        }
        
        public LucroMovimentacaoProduto() { }
    }
}
