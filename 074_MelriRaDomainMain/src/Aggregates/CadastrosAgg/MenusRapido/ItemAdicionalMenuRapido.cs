/*
 * Models one additional item of a quick menu: a product reference stored as a MongoDB ObjectId, a
 * screen description, an order, minimum and maximum quantities, and a resolved product object.
 * Values are set through the fluent "Com..." methods. Each one assigns the value on the current
 * instance and then returns a new copy built from all current values, so both objects carry the
 * change. After that, PreencherProdutoEmpresa looks up the product from a list by its reference
 * and can attach a price table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Helper.Build;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    public class ItemAdicionalMenuRapido
    {
        public virtual ObjectId ProdutoEmpresaReferencia { get; protected set; }

        public virtual String DescricaoTela { get; protected set; }

        public virtual Int32 Ordem { get; protected set; }

        public virtual ProdutoServicoEmpresa ProdutoServicoEmpresa { get; protected set; }

        public virtual Decimal QuantidadeMinima { get; protected set; }

        public virtual Decimal QuantidadeMaxima { get; protected set; }

        /// <summary>
        /// Serializers that follow the ShouldSerialize naming convention skip the resolved product,
        /// so only the ObjectId reference is persisted.
        /// </summary>
        public virtual bool ShouldSerializeProdutoServicoEmpresa() { return false; }

        public static ItemAdicionalMenuRapido Criar() { return new ItemAdicionalMenuRapido(); }

        /// <summary>
        /// Copies all six properties into a fresh instance through the private constructor, so
        /// every fluent call yields a new object rather than the receiver.
        /// </summary>
        protected virtual ItemAdicionalMenuRapido Build()
        {
            var itratiLogico = new ItemAdicionalMenuRapido(
               this.ProdutoEmpresaReferencia, (String)this.DescricaoTela, this.Ordem, (ProdutoServicoEmpresa)this.ProdutoServicoEmpresa, this.QuantidadeMinima, this.QuantidadeMaxima);

            return itratiLogico;
        }

        public virtual ItemAdicionalMenuRapido ComProdutoEmpresaReferencia(String produtoempresareferencia)
        {
            this.ProdutoEmpresaReferencia = Domain.Core.HelperObjectId.TryParseReferencia(produtoempresareferencia);
            return (ItemAdicionalMenuRapido)this.Build();
        }

        public virtual ItemAdicionalMenuRapido ComDescricaoTela(String descricaotela)
        {
            this.DescricaoTela = descricaotela;
            return (ItemAdicionalMenuRapido)this.Build();
        }

        public virtual ItemAdicionalMenuRapido ComOrdem(Int32 ordem)
        {
            this.Ordem = ordem;
            return (ItemAdicionalMenuRapido)this.Build();
        }

        public virtual ItemAdicionalMenuRapido ComQuantidadeMinima(Decimal quantidadeMinima)
        {
            this.QuantidadeMinima = quantidadeMinima;
            return (ItemAdicionalMenuRapido)this.Build();
        }

        public virtual ItemAdicionalMenuRapido ComQuantidadeMaxima(Decimal quantidadeMaxima)
        {
            this.QuantidadeMaxima = quantidadeMaxima;
            return (ItemAdicionalMenuRapido)this.Build();
        }

        public virtual void PreencherProdutoEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosEmpresa, TabelaPreco tabelaPreco)
        {
            // Matches each candidate's Id against the stored reference. If no product matches,
            // FirstOrDefault leaves the property null.
            this.ProdutoServicoEmpresa = produtosEmpresa.FirstOrDefault(a => a.Id.Equals(ProdutoEmpresaReferencia));
            // The price table is attached only when one is supplied, and it is stored on the
            // product by its Id.
            if (Infrastructure.Crosscutting.Helper.HelperObject.IsNotNull(tabelaPreco))
                this.ProdutoServicoEmpresa.SetarTabelaPreco(tabelaPreco.Id);
        }

        /// <summary>
        /// Replaces the resolved product without touching ProdutoEmpresaReferencia, so the
        /// reference and the object can differ afterwards.
        /// </summary>
        public virtual void AtualizarProdutoEmpresa(ProdutoServicoEmpresa produtoEmpresa) { this.ProdutoServicoEmpresa = produtoEmpresa; }

        #region Constructors

        /// <summary>
        /// Used by Criar. It leaves every property at its default: a default ObjectId, null text
        /// and product, and zero order and quantities.
        /// </summary>
        private ItemAdicionalMenuRapido() { }

        private ItemAdicionalMenuRapido(ObjectId produtoempresareferencia, String descricaotela, Int32 ordem, ProdutoServicoEmpresa produtoservicoempresa, Decimal quantidadeMinima, Decimal quantidadeMaxima)
        {
            this.ProdutoEmpresaReferencia = produtoempresareferencia;
            this.DescricaoTela = descricaotela;
            this.Ordem = ordem;
            this.ProdutoServicoEmpresa = produtoservicoempresa;
            this.QuantidadeMinima = quantidadeMinima;
            this.QuantidadeMaxima = quantidadeMaxima;
        }

        #endregion
    }
}
