/*
 * Represents an e-commerce synchronization for one company reference, stored in the
 * "SincronizacoesEcommerce" collection. It holds a described batch of products and turns them into
 * ObjectJsonOrder objects. The constructor rejects a null or empty product list and an empty
 * description, then registers the description for search. ObterObjectJsons gathers each product's
 * e-commerce objects, keeping one unit, brand and department per id_sistema; quantity and price
 * objects are gathered separately. AtualizarDataSincronizacao stamps the batch and its products
 * with one time, and Atualizar copies time and per-product state from a stored batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Resources;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Ecommerces
{
    [CollectionName("SincronizacoesEcommerce")]
    public class SincronizacaoEcommerce : Entity, IEntityEmpresa
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SincronizacaoEcommerce(IEnumerable<ProdutoSincronizacaoEcommerce> produtos, ObjectId empresaReferencia, string descricao, bool ativo, TimeSpan versao, ObjectId id)
            : base(ativo, versao, id)
        {
            // A null sequence is turned into an empty list first, so both null and empty product
            // lists fail this check.
            AssertionConcern.AssertArgumentTrue(HelperIEnumerable.ToListEmptyWhenNull(produtos).Any(), string.Format(Messages.exception_NaoPodeSerNulo, "Produtos", GetType().Name));
            // A minimum length of 1 rejects an empty description.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));

            Descricao = descricao;
            Produtos = produtos;
            EmpresaReferencia = empresaReferencia;

            // Runs after the assignment, so the description is already checked and stored when it
            // is registered for search.
            this.AdicionarInformacaoPesquisa(Descricao);
        }

        public virtual string Descricao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual IEnumerable<ProdutoSincronizacaoEcommerce> Produtos { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual ObjectId EmpresaReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<ObjectJsonOrder> ObterObjectJsons()
        {
            var objectJsonOrders = new List<ObjectJsonOrder>();

            foreach (var produto in Produtos)
            {
                foreach (var objeto in HelperIEnumerable.ToListEmptyWhenNull(produto.ObterEcommerce()))
                {
                    // The switch matches the runtime class name as a string. Any type whose name
                    // is not one of the three listed cases falls to default and is added without a
                    // duplicate check.
                    switch (objeto.GetType().Name)
                    {
                        case "UnidadeMedidaEcommerce":
                            // If an object with the same id_sistema is already in the list,
                            // continue skips to the next object. The first occurrence wins: two
                            // products sharing a brand with the same id_sistema yield one
                            // MarcaEcommerce.
                            if (HelperIEnumerable.ToListEmptyWhenNull(objectJsonOrders.OfType<UnidadeMedidaEcommerce>()).Exists(x => x.id_sistema.Equals(HelperObject.To<UnidadeMedidaEcommerce>(objeto).id_sistema))) continue;
                            objectJsonOrders.Add(objeto);
                            break;
                        case "MarcaEcommerce":
                            if (HelperIEnumerable.ToListEmptyWhenNull(objectJsonOrders.OfType<MarcaEcommerce>()).Exists(x => x.id_sistema.Equals(HelperObject.To<MarcaEcommerce>(objeto).id_sistema))) continue;
                            objectJsonOrders.Add(objeto);
                            break;
                        case "DepartamentoEcommerce":
                            if (HelperIEnumerable.ToListEmptyWhenNull(objectJsonOrders.OfType<DepartamentoEcommerce>()).Exists(x => x.id_sistema.Equals(HelperObject.To<DepartamentoEcommerce>(objeto).id_sistema))) continue;
                            objectJsonOrders.Add(objeto);
                            break;
                        default:
                            objectJsonOrders.Add(objeto);
                            break;
                    }
                }
            }

            return objectJsonOrders;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<ObjectJsonOrder> ObterObjectJsonsQuantidades()
        {
            // The products' quantity objects are flattened in product order and then copied into a
            // list.
            return HelperIEnumerable.ToListEmptyWhenNull(Produtos.SelectMany(produto => produto.ObterObjetoQuantidadeEcommerce()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IEnumerable<ObjectJsonOrder> ObterObjectJsonsPrecos()
        {
            return HelperIEnumerable.ToListEmptyWhenNull(Produtos.SelectMany(produto => produto.ObterObjetoPrecoEcommerce()));
        }

        public virtual DateTime DataSincronizacao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AtualizarDataSincronizacao()
        {
            // This is local time. The same value is passed to every product, so the batch and its
            // products carry an identical timestamp.
            DataSincronizacao = DateTime.Now;

            foreach (var produto in Produtos)
                produto.AtualizarDataSincronizacao(DataSincronizacao);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SincronizacaoEcommerce Atualizar(SincronizacaoEcommerce sincronizacaoBase)
        {
            DataSincronizacao = sincronizacaoBase.DataSincronizacao;

            // Each product is matched to a base product with an equal ProdutoEmpresaReferencia.
            // With several matches the first is used, and a product with no match is kept
            // unchanged. Base products absent here are ignored. ToList makes the updates run now,
            // once, and the method returns this instance.
            Produtos = Produtos.Select(produtoEcommerce =>
            {
                var produtoEcommerceBase = sincronizacaoBase.Produtos.FirstOrDefault(x => x.ProdutoEmpresaReferencia.Equals(produtoEcommerce.ProdutoEmpresaReferencia));

                if (HelperObject.IsNotNull(produtoEcommerceBase))
                    produtoEcommerce.Atualizar(produtoEcommerceBase);

                return produtoEcommerce;
            }).ToList();

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PreencherProdutosEmpresaEcommerce(IEnumerable<ProdutoEmpresaEcommerce> produtosEmpresaEcommerce)
        {
            foreach (var produtoEcommerce in Produtos)
            {
                // The whole collection goes to each product, and each product takes its own entry
                // from it.
                produtoEcommerce.PreencherProdutoEmpresaEcommerce(produtosEmpresaEcommerce);
            }
        }

        /// <summary>
        /// Creates an instance without the other constructor's checks, so Produtos and Descricao
        /// stay unset until they are assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SincronizacaoEcommerce()
        {
        }
    }
}
