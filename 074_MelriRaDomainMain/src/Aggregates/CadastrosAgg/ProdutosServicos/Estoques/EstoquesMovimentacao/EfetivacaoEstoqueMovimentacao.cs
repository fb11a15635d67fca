/*
 * Gathers what is needed to post one fiscal document product item's stock movement: the product,
 * company and container references, the operation nature, and the per-stock quantities already
 * worked out by the caller. The constructor reads all of these from the item once and stores them
 * in read-only fields. Efetivar then commits the item's movement and raises a domain event that
 * carries this object, so handlers read the values captured here.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MongoDB.Bson;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao
{
    public class EfetivacaoEstoqueMovimentacao
    {
        #region Propriedades
        private readonly ObjectId _produtoReferencia;
        public virtual ObjectId ProdutoReferencia { get { return _produtoReferencia; } }

        private readonly ObjectId _empresaReferencia;
        public virtual ObjectId EmpresaReferencia { get { return _empresaReferencia; } }

        private readonly EstoqueMovimentacao _estoqueMovimentacao;
        public virtual EstoqueMovimentacao EstoqueMovimentacao { get { return _estoqueMovimentacao; } }

        private readonly string _vasilhameReferencia;
        public virtual string VasilhameReferencia { get { return _vasilhameReferencia; } }

        private readonly INaturezaOperacao _naturezaOperacao;
        public virtual INaturezaOperacao NaturezaOperacao { get { return _naturezaOperacao; } }

        private readonly IEnumerable<EstoqueQuantidadeMovimentacao> _quantidades;
        public virtual IEnumerable<EstoqueQuantidadeMovimentacao> Quantidades { get { return _quantidades; } }
        #endregion

        /// <summary>
        /// Every field keeps its default value here: null references and a default ObjectId.
        /// </summary>
        public EfetivacaoEstoqueMovimentacao()
        {
        }

        public EfetivacaoEstoqueMovimentacao(IItemDocumentoFiscalProduto itemDocumentoFiscalProduto, IEnumerable<EstoqueQuantidadeMovimentacao> quantidades)
        {
            _estoqueMovimentacao = itemDocumentoFiscalProduto.EstoqueMovimentacao;
            _quantidades = quantidades;

            _produtoReferencia = itemDocumentoFiscalProduto.Produto.ProdutoServicoReferencia;
            _empresaReferencia = itemDocumentoFiscalProduto.Empresa.PessoaReferencia;
            _vasilhameReferencia = itemDocumentoFiscalProduto.Produto.VasilhameReferencia;

            // Final-consumer sale records and electronic fiscal coupons always get a new Venda
            // nature. Any other type converts the item to ItemBase and takes its nature. If that
            // conversion returns null, the nature is null rather than an exception being thrown.
            var itemBase = itemDocumentoFiscalProduto.TipoMovimentacao.In(TipoMovimentacao.RegVendaConsumidorFinal, TipoMovimentacao.CupomFiscalEletronico) ? new Venda() : HelperObject.To<ItemBase>(itemDocumentoFiscalProduto)?.NaturezaOperacao;

            _naturezaOperacao = itemBase;
        }

        public virtual void Efetivar()
        {
            // The movement is committed before the event is raised, so handlers see it already
            // committed. If Efetivar throws, no event is raised.
            _estoqueMovimentacao.Efetivar();

            DomainEvent.Raise(new EfetivouEstoqueMovimentacaoItemDocumentoFiscal(this));
        }
    }
}
