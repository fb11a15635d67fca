/*
 * Collects the company reference, product list and description through chained setters. Criar then
 * builds a SincronizacaoEcommerce from them, together with the active flag, version and id held by
 * the base factory.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Ecommerces
{
    public class SincronizacaoEcommerceFactory : FactoryEntityBase<SincronizacaoEcommerceFactory>
    {
        private string empresaReferencia;
        private IEnumerable<ProdutoSincronizacaoEcommerce> produtos;
        private string descricao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SincronizacaoEcommerceFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            this.empresaReferencia = empresaReferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SincronizacaoEcommerceFactory SetarProdutos(IEnumerable<ProdutoSincronizacaoEcommerce> produtos)
        {
            this.produtos = produtos;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SincronizacaoEcommerceFactory SetarDescricao(string descricao)
        {
            this.descricao = descricao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual SincronizacaoEcommerce Criar()
        {
            // The fields are read when Criar runs, so each setter must be called before it.
            // Calling Criar again after a setter yields an entity with the new value. The company
            // reference text goes through TryParseReferencia instead of being passed directly.
            return new SincronizacaoEcommerce
                   (
                       this.produtos,
                       this.empresaReferencia.TryParseReferencia(),
                       this.descricao,
                       this.Ativo,
                       this.Versao,
                       this.Id
                   );
        }
    }
}
