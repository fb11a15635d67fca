/*
 * Models one line of a stock count. It pairs the stock movement the counter reported with the
 * stock the system holds for a product reference, and also keeps a code, a description and a cost.
 * Each Com method sets one property on the current instance and then returns a new copy made by
 * Build. The copy carries only the six constructor values, so its quantity properties start at
 * zero. CriarEstoques fills in the two stock movements from the product's Estoque when they are
 * missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConferenciasEstoque
{
    public class ItemConferenciaEstoque
    {
        #region Constructors

        /// <summary>
        /// Used only through Criar. Custo is set to zero and every other property keeps its
        /// default, so a new item is not Valido until both stocks are set.
        /// </summary>
        private ItemConferenciaEstoque()
        {
            this.Custo = default(decimal);
        }

        private ItemConferenciaEstoque(
            string produtoservicoempresareferencia  ,
            string codigo                           ,
            string descricao                        ,
            EstoqueMovimentacao estoqueInformado    ,
            EstoqueMovimentacao estoqueSistema      ,
            decimal custo)
        {
            ProdutoServicoEmpresaReferencia = produtoservicoempresareferencia;
            Codigo                          = codigo;
            Descricao                       = descricao;
            EstoqueInformado                = estoqueInformado;
            EstoqueSistema                  = estoqueSistema;
            Custo                           = custo;
        }

        public static ItemConferenciaEstoque Criar()
        {
            return new ItemConferenciaEstoque();
        }

        #endregion

        #region Propriedades

        public virtual string ProdutoServicoEmpresaReferencia
        {
            get;
            protected set;
        }

        public virtual string Codigo
        {
            get;
            protected set;
        }

        public virtual string Descricao
        {
            get;
            protected set;
        }

        public virtual EstoqueMovimentacao EstoqueInformado
        {
            get;
            protected set;
        }

        public virtual EstoqueMovimentacao EstoqueSistema
        {
            get;
            protected set;
        }

        public virtual decimal Custo
        {
            get;
            protected set;
        }

        #endregion

        #region Propriedades AutoCalculadas

        /// <summary>
        /// These quantities have protected setters and nothing in this class assigns them.
        /// CriarEstoques reads QuantidadeSistema and QuantidadeInformada as the amounts used to
        /// build the two stocks.
        /// </summary>
        public virtual decimal QuantidadeInformada
        {
            get;
            protected set;
        }

        public virtual decimal QuantidadeSistema
        {
            get;
            protected set;
        }

        public virtual decimal QuantidadeSobra
        {
            get;
            protected set;
        }

        public virtual decimal QuantidadeFalta
        {
            get;
            protected set;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// The value is written to this instance and also copied into the returned one, so the
        /// caller can continue the chain with either object.
        /// </summary>
        public virtual ItemConferenciaEstoque ComProdutoServicoEmpresaReferencia(string produtoservicoempresareferencia)
        {
            this.ProdutoServicoEmpresaReferencia = produtoservicoempresareferencia;
            return Build();
        }

        public virtual ItemConferenciaEstoque ComCodigo(string codigo)
        {
            this.Codigo = codigo;

            return Build();
        }

        public virtual ItemConferenciaEstoque ComDescricao(string descricao)
        {
            this.Descricao = descricao;

            return Build();
        }

        public virtual ItemConferenciaEstoque ComEstoqueInformado(EstoqueMovimentacao estoqueInformado)
        {
            this.EstoqueInformado = estoqueInformado;

            return Build();
        }

        public virtual ItemConferenciaEstoque ComEstoqueSistema(EstoqueMovimentacao estoqueSistema)
        {
            this.EstoqueSistema = estoqueSistema;

            return Build();
        }

        /// <summary>
        /// Despite the method name, the value is stored in Custo.
        /// </summary>
        public virtual ItemConferenciaEstoque ComPreco(decimal custo)
        {
            this.Custo = custo;

            return Build();
        }

        #endregion

        #region Validations

        /// <summary>
        /// True only when both movements are non-null; if either one is missing, CriarEstoques
        /// rebuilds them.
        /// </summary>
        public virtual bool Valido => HelperObject.IsNotNull(EstoqueSistema)
                                   && HelperObject.IsNotNull(EstoqueInformado);

        #endregion

        #region Services

        /// <summary>
        /// Returns at once when both stocks already exist. Otherwise it replaces both of them, even
        /// one that was already present. For example, with EstoqueSistema set and EstoqueInformado
        /// null, Valido is false and both are recreated.
        /// </summary>
        public virtual void CriarEstoques(IEnumerable<ProdutoServicoEmpresa> produtoServicoEmpresas)
        {
            if (Valido)
            {
                return;
            }

            // The reference string is parsed and compared with each Id. The result is null when no
            // product matches or when the match is not a ProdutoEmpresa, and in either case the
            // next line throws a NullReferenceException.
            var produto = produtoServicoEmpresas.FirstOrDefault(a => a.Id.Equals(HelperObjectId.TryParseReferencia(ProdutoServicoEmpresaReferencia))) as ProdutoEmpresa;

            // The two stocks come from two separate Criar calls on the same product Estoque, one
            // with QuantidadeSistema and one with QuantidadeInformada.
            EstoqueSistema = produto.Estoque.Criar(QuantidadeSistema).ObterEstoqueMovimentacao(null);
            EstoqueInformado = produto.Estoque.Criar(QuantidadeInformada).ObterEstoqueMovimentacao(null);
        }    
        
        #endregion

        #region Builder

        /// <summary>
        /// Makes a new instance that holds the same EstoqueMovimentacao references rather than
        /// copies of them, so a change made through one item shows in the other. The quantity
        /// properties are not passed and are zero in the result.
        /// </summary>
        public virtual ItemConferenciaEstoque Build()
        {
             return new ItemConferenciaEstoque(
                  produtoservicoempresareferencia: ProdutoServicoEmpresaReferencia,
                                           codigo: Codigo,
                                        descricao: Descricao,
                               estoqueInformado: EstoqueInformado,
                                  estoqueSistema: EstoqueSistema,
                                            custo: Custo);
        }

        #endregion

    }
}
