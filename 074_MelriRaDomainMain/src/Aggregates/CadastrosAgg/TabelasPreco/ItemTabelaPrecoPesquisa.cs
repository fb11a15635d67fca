/*
 * Wraps a Preco and its ProdutoServico as a search result that can show the price a given table
 * would charge. The constructor copies the display values once. The Calcular overloads then fill
 * Preco and PercentualComissaoItem and return the same instance for chaining. The values come
 * either from the item stored for a table or from applying an operation to a base value taken from
 * the Preco.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco
{
    public class ItemTabelaPrecoPesquisa
    {
        private readonly Preco _preco;
        private readonly ObjectId _precoReferencia;
        private readonly decimal _precoVenda;
        private readonly decimal _precoCusto;
        private readonly decimal _custoMedio;
        private readonly string _produtoServicoDescricao;
        private readonly string _produtoServicoCodInt;

        public ItemTabelaPrecoPesquisa()
        {
        }

        public ItemTabelaPrecoPesquisa(Preco preco, ProdutoServico produtoServico, ITipoOperacao operacao = null)
        {
            _preco = preco;
            _produtoServicoCodInt = produtoServico.CodigoInterno;
            _precoReferencia = preco.Id;
            // A Preco with no cost record reports a cost of zero.
            _precoCusto = preco.Custo != null ? preco.Custo.Valor : decimal.Zero;
            Operacao = operacao;
            _precoVenda = preco.Venda.Valor;
            _custoMedio = preco.CustoMedio;
            _produtoServicoDescricao = produtoServico.Descricao;
        }

        public virtual ObjectId PrecoReferencia => _precoReferencia;
        public virtual decimal PrecoVenda => _precoVenda;
        public virtual decimal PrecoCusto => _precoCusto;
        public virtual decimal CustoMedio => _custoMedio;
        public virtual string ProdutoServicoDescricao => _produtoServicoDescricao;
        public virtual string ProdutoServicoCodigoInterno => _produtoServicoCodInt;
        public virtual decimal Preco { get; protected set; }
        public virtual decimal PercentualComissaoItem { get; protected set; }
        public virtual ITipoOperacao Operacao { get; protected set; }

        public virtual void SetarPreco(decimal preco, decimal percentualComissaoItem)
        {
            Preco = preco;
            PercentualComissaoItem = percentualComissaoItem;
        }

        public virtual ItemTabelaPrecoPesquisa Calcular(TabelaPreco tabelaPreco)
        {
            // An item already stored for this table wins, and its price and commission are used as
            // they stand. Only when none matches is the price computed from the table's operation,
            // with the commission set to zero. Both Calcular overloads read _preco, so they need
            // an instance made by the three-argument constructor.
            var item = _preco.ItensTabelaPreco.FirstOrDefault(x => x.TabelaPrecoReferencia.Equals(tabelaPreco.Id));
            Preco = item.IsNull() ? tabelaPreco.Operacao.Calcular(_preco.ObterValorBase(tabelaPreco.Operacao.BaseCalculoTabelaPreco)) : item.Preco;
            PercentualComissaoItem = item.IsNull() ? decimal.Zero : item.PercentualComissaoItem;

            return this;
        }

        public virtual ItemTabelaPrecoPesquisa Calcular(ITipoOperacao tipoOperacao, BaseCalculoTabelaPreco baseCalculoTabelaPreco, decimal percentualComissaoItem)
        {
            Preco = tipoOperacao.Calcular(_preco.ObterValorBase(baseCalculoTabelaPreco));

            // A zero or negative commission leaves the earlier value in place. For example, 5 set
            // by SetarPreco stays 5 when 0 is passed here.
            if (percentualComissaoItem > decimal.Zero)
                PercentualComissaoItem = percentualComissaoItem;

            return this;
        }
    }
}
