using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enums;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits
{
    /// <summary>
    /// One line of a kit: a referenced product, how many units, and the sale price per item.
    /// </summary>
    public class ItemKit
    {
        #region Construtores
        public ItemKit(ObjectId produtoReferencia, decimal quantidade, decimal precoVenda)
        {
            // An unset or default ObjectId is rejected, which is what a failed parse in
            // ItemKitFactory produces.
            AssertionConcern.AssertArgumentFalse(produtoReferencia.IsDefaultOrEmpty(), String.Format(Messages.exception_NaoPodeSerNulo, "Produto", this.GetType().Name));
            // Quantity and price must both be strictly positive; zero fails just like a negative
            // value.
            AssertionConcern.AssertArgumentFalse(quantidade <= decimal.Zero,
                            String.Format(Messages.exception_Invalido, "Quantidade", this.GetType().Name));
            AssertionConcern.AssertArgumentFalse(precoVenda <= decimal.Zero,
                            String.Format(Messages.exception_Invalido, "PrecoVenda", this.GetType().Name));

            ProdutoReferencia = produtoReferencia;
            Quantidade = quantidade;
            PrecoVenda = precoVenda;
        } 

        /// <summary>
        /// Parameterless constructor skips all validation, so instances created this way may hold
        /// zero values.
        /// </summary>
        public ItemKit()
        {
        }
        #endregion Construtores

        #region Propriedades

        public virtual ObjectId ProdutoReferencia { get; protected set; }
        public virtual decimal Quantidade { get; protected set; }
        public virtual decimal PrecoVenda { get; protected set; }
        public virtual ProdutoServicoEmpresa ProdutoServicoEmpresa { get; protected set; }

        // Usado para forçar o MongoDB a não armazenar essa informação embutida no ItemKit.
        public virtual bool ShouldSerializeProdutoServicoEmpresa()
        {
            return false;
        }


        #endregion Propriedades

        #region Métodos

        // Sempre vai trazer o produtoServicoEmpresa, pois esse é o cadastro dos produtos q tem na empresa,o cadastrado na matriz, será usado para 'trazer' os produtos.
        public virtual void PreencherProdutoServicoEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            // Matches on the company product's reference to the base product; the first match wins
            // if there are duplicates.
            ProdutoServicoEmpresa = produtosServicosEmpresa.FirstOrDefault(a => a.ProdutoServicoReferencia.Equals(ProdutoReferencia));

            // With no company product for this item, the price is left unchanged.
            if (HelperObject.IsNull(ProdutoServicoEmpresa))
                return;

            // caso o preco de venda n foi setado, será utilizado o preco cadastrado no produtoServicoEmpresa
            if (PrecoVenda == decimal.Zero)
                PrecoVenda = ProdutoServicoEmpresa.Preco.PrecoVendaVigente;

        }

        #endregion Métodos
    }
}
