/*
 * Collects the values for one price-table item through chained setter calls and, in Criar, turns
 * them into an ItemTabelaPreco. The discount flag, percentage and calculation base are not stored
 * on the item directly. Criar passes them to a TipoOperacaoFactory to build the operation, which
 * is attached unless the no-operation flag is set. Setters may be called in any order and any
 * number of times, and the last value wins. Fields never set keep their defaults.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco
{
    public class ItemTabelaPrecoFactory
    {
        private decimal _precoVenda;
        private ObjectId _precoReferencia;
        private ObjectId _empresaReferencia;
        private decimal _percentual;
        private decimal _comissaoItem;
        private bool _tabelaPrecoDesconto;
        private BaseCalculoTabelaPreco _baseCalculoTabelaPreco;
        private bool _semOperacao;

        public virtual ItemTabelaPrecoFactory SetarPrecoReferencia(string precoReferencia)
        {
            // The parse result is ignored, so an unparsable string does not break the chain; the
            // field holds whatever TryParse writes to its out argument.
            ObjectId.TryParse(precoReferencia, out _precoReferencia);

            return this;
        }

        public virtual ItemTabelaPrecoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            ObjectId.TryParse(empresaReferencia, out _empresaReferencia);

            return this;
        }

        public virtual ItemTabelaPrecoFactory SetarPreco(decimal preco)
        {
            _precoVenda = preco;

            return this;
        }

        public virtual ItemTabelaPrecoFactory SetarPercentualComissaoItem(decimal percentualComissaoItem)
        {
            _comissaoItem = percentualComissaoItem;

            return this;
        }

        public virtual ItemTabelaPrecoFactory SetarTabelaPrecoDesconto(bool tabelaPrecoDesconto)
        {
            _tabelaPrecoDesconto = tabelaPrecoDesconto;

            return this;
        }

        public virtual ItemTabelaPrecoFactory SetarBaseCalculo(BaseCalculoTabelaPreco baseCalculo)
        {
            _baseCalculoTabelaPreco = baseCalculo;

            return this;
        }

        public virtual ItemTabelaPrecoFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;

            return this;
        }

        public virtual ItemTabelaPrecoFactory SetarItemSemOperacao(bool semOperacao)
        {
            _semOperacao = semOperacao;

            return this;
        }

        public virtual ItemTabelaPreco Criar()
        {
            // The operation is built on every call, even when _semOperacao is true; in that case
            // it is discarded and the item receives null instead.
            var operacao = FluentFactory<TipoOperacaoFactory>
                .Init()
                .SetarDesconto(_tabelaPrecoDesconto)
                .SetarPercentual(_percentual)
                .SetarBaseCalculoTabelaPreco(_baseCalculoTabelaPreco)
                .Criar();

            return new ItemTabelaPreco(_precoReferencia, _precoVenda, _empresaReferencia, _semOperacao ? null : operacao, _comissaoItem);
        }
    }
}
