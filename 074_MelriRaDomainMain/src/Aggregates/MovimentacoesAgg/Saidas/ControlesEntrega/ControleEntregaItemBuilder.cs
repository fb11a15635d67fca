/*
 * Collects the fields of a delivery-control item through chained setters and passes them to the
 * ControleEntregaItem constructor in Criar. Each setter stores one value and returns the same
 * builder, so calls can come in any order and be repeated, with the last value kept. No setter
 * validates anything. State is kept after Criar, so a second call builds another item from the
 * same values.
 */
using MongoDB.Bson;
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.ControlesEntrega
{
    public class ControleEntregaItemBuilder
    {
        /// <summary>
        /// A field whose setter is never called reaches Criar at its default: the default ObjectId,
        /// 0 for decimals, null for strings.
        /// </summary>
        private ObjectId _movimentacaoReferencia;
        private decimal _quantidadeDevolvida;
        private ObjectId _produtoEmpresaReferencia;
        private decimal _quantidadeEntregue;
        private decimal _quantidade;
        private string _produtoDescricao;
        private string _codigoInterno;
        private string _unidadeMedida;
        private string _localizacao;
        private decimal _precoUnitario;
        private string _marca;

        public virtual ControleEntregaItemBuilder SetarMovimentacaoReferencia(ObjectId movimentacaoReferencia)
        {
            _movimentacaoReferencia = movimentacaoReferencia;
            return this;
        }

        public virtual ControleEntregaItemBuilder SetarQuantidadeDevolvida(decimal quantidadeDevolvida)
        {
            _quantidadeDevolvida = quantidadeDevolvida;
            return this;
        }

        /// <summary>
        /// Fills _produtoEmpresaReferencia despite the spelling of the method and parameter names.
        /// </summary>
        public virtual ControleEntregaItemBuilder SetarProdutoEmpresaReferenia(ObjectId produtoEmpresaReferenia)
        {
            _produtoEmpresaReferencia = produtoEmpresaReferenia;
            return this;
        }

        public virtual ControleEntregaItemBuilder SetarQuantidadeEntregue(decimal quantidadeEntregue)
        {
            _quantidadeEntregue = quantidadeEntregue;
            return this;
        }

        public virtual ControleEntregaItemBuilder SetarQuantidade(decimal quantidade)
        {
            _quantidade = quantidade;
            return this;
        }

        public virtual ControleEntregaItemBuilder SetarProdutoDescricao(string produtoDescricao)
        {
            _produtoDescricao = produtoDescricao;
            return this;
        }

        public virtual ControleEntregaItemBuilder SetarCodigoInterno(string codigoInterno)
        {
            _codigoInterno = codigoInterno;
            return this;
        }

        public virtual ControleEntregaItemBuilder SetarUnidadeMedida(string unidadeMedida)
        {
            _unidadeMedida = unidadeMedida;
            return this;
        }

        public virtual ControleEntregaItemBuilder SetarLocalizacao(string localizacao)
        {
            _localizacao = localizacao;
            return this;
        }

        public virtual ControleEntregaItemBuilder SetarMarca(string marca)
        {
            _marca = marca;
            return this;
        }

        public virtual ControleEntregaItemBuilder SetarPrecoUnitario(decimal precoUnitario)
        {
            _precoUnitario = precoUnitario;
            return this;
        }

        /// <summary>
        /// Arguments follow the constructor's order, not the setters' order: returned quantity
        /// comes before delivered quantity. The three leading decimals share a type, so a mismatch
        /// with the constructor would compile and silently swap values.
        /// </summary>
        public virtual ControleEntregaItem Criar()
        {
            return new ControleEntregaItem(
                _movimentacaoReferencia,
                _produtoEmpresaReferencia,
                _quantidadeDevolvida,
                _quantidadeEntregue,
                _quantidade,
                _produtoDescricao,
                _codigoInterno,
                _unidadeMedida,
                _localizacao,
                _precoUnitario,
                _marca
            );
        }
    }
}
