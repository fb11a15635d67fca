/*
 * ItemAdicional describes one add-on entry of a menu option group: a product reference, screen
 * text, order and a quantity range. It is built fluently from Criar(). Each Com* method first
 * writes the value into the current instance and then returns a fresh copy of all fields through
 * Build. The loaded ProdutoServicoEmpresa is kept out of serialization and is attached later by
 * PreencherProdutoEmpresa or AtualizarProdutoEmpresa.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Data.Core.Model;
using MelriRa.Domain.Core;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Utils;
using System.Collections.Generic;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Validation.Specification;
using System.Linq;
using MoreLinq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios
{
    public class ItemAdicional
    {
        #region Atributos

        /// <summary>
        /// Holds the id of the product that PreencherProdutoEmpresa looks up; the product object
        /// itself is not serialized.
        /// </summary>
        public virtual ObjectId ProdutoEmpresaReferencia { get; protected set; }

        public virtual string DescricaoTela { get; protected set; }

        public virtual int Ordem { get; protected set; }

        public virtual ProdutoServicoEmpresa ProdutoServicoEmpresa { get; protected set; }

        public virtual decimal QuantidadeMinima { get; protected set; }

        public virtual decimal QuantidadeMaxima { get; protected set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Both constructors are private, so outside code has to start from Criar().
        /// </summary>
        ItemAdicional()
        {
            
        }

        ItemAdicional(ObjectId produtoempresareferencia, string descricaotela, int ordem, ProdutoServicoEmpresa produtoservicoempresa, decimal quantidadeMinima, decimal quantidadeMaxima)
        {
            ProdutoEmpresaReferencia = produtoempresareferencia;
            DescricaoTela = descricaotela;
            Ordem = ordem;
            ProdutoServicoEmpresa = produtoservicoempresa;
            QuantidadeMinima = quantidadeMinima;
            QuantidadeMaxima = quantidadeMaxima;
        }
        
        #endregion

        #region Metodos

        /// <summary>
        /// Returning false makes serializers that honour the ShouldSerialize{Property} convention
        /// leave out the whole product object.
        /// </summary>
        public virtual bool ShouldSerializeProdutoServicoEmpresa()
        {
            return false;
        }
        
        /// <summary>
        /// Starts with default values: ObjectId.Empty, a null description, order 0 and quantities
        /// 0.
        /// </summary>
        public static ItemAdicional Criar()
        {
            return new ItemAdicional();
        }

        /// <summary>
        /// The new instance shares the same ProdutoServicoEmpresa object reference. Changes made
        /// through one copy are therefore seen by the other.
        /// </summary>
        protected virtual ItemAdicional Build()
        {
            return new ItemAdicional(
                ProdutoEmpresaReferencia,
                DescricaoTela,
                Ordem,
                ProdutoServicoEmpresa,
                QuantidadeMinima,
                QuantidadeMaxima
            );
        }

        /// <summary>
        /// The string goes through HelperObjectId.TryParseReferencia. Both the current instance and
        /// the returned copy receive the parsed reference.
        /// </summary>
        public virtual ItemAdicional ComProdutoEmpresaReferencia(string produtoempresareferencia)
        {
            ProdutoEmpresaReferencia =  HelperObjectId.TryParseReferencia(produtoempresareferencia);
            return Build();
        }
        
        public virtual ItemAdicional ComDescricaoTela(string descricaotela)
        {
            DescricaoTela = descricaotela;
            return Build();
        }
        
        public virtual ItemAdicional ComOrdem(int ordem)
        {
            Ordem = ordem;
            return Build();
        }
        
        public virtual ItemAdicional ComQuantidadeMinima(decimal quantidadeMinima)
        {
            QuantidadeMinima = quantidadeMinima;
            return Build();
        }

        public virtual ItemAdicional ComQuantidadeMaxima(decimal quantidadeMaxima)
        {
            QuantidadeMaxima = quantidadeMaxima;
            return Build();
        }

        /// <summary>
        /// Resolves the product from an already-loaded list instead of querying by reference.
        /// </summary>
        public virtual void PreencherProdutoEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosEmpresa, TabelaPreco tabelaPreco)
        {
            // If no item in the list has an Id equal to the reference, the product becomes null.
            // For example, a reference matching no Id leaves null here, and the price-table step
            // is skipped.
            ProdutoServicoEmpresa = produtosEmpresa.FirstOrDefault(a => a.Id.Equals(ProdutoEmpresaReferencia));

            // The price table is applied only when both the table and a matched product exist.
            // This changes the shared product object itself.
            if (tabelaPreco.IsNotNull() && ProdutoServicoEmpresa.IsNotNull())
            {
                ProdutoServicoEmpresa.SetarTabelaPreco(tabelaPreco.Id);
            }
        }

        /// <summary>
        /// The product is replaced as given, with no check against ProdutoEmpresaReferencia.
        /// </summary>
        public virtual void AtualizarProdutoEmpresa(ProdutoServicoEmpresa produtoEmpresa)
        {
            ProdutoServicoEmpresa = produtoEmpresa;
        }
        
        #endregion

    }



}
