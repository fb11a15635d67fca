/*
 * Fluent builder that gathers a company id, a product/service id and a sale price, then turns them
 * into a new, not-yet-fired AlterouPreco event. Versao and Id come from the FactoryEntityBase
 * base.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.DispararEventosAgg
{
    public class ObjetoDispararEventoBuilder : FactoryEntityBase<ObjetoDispararEventoBuilder>
    {
        private ObjectId empresaReferencia;
        private ObjectId produtoServicoEmpresaReferencia;
        private decimal precoVenda;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoDispararEventoBuilder SetarEmpresaReferencia(string empresaReferencia)
        {
            // ObjectId.Parse throws for a string that is not a valid ObjectId, so bad input fails
            // here rather than later in Criar.
            this.empresaReferencia = ObjectId.Parse(empresaReferencia);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoDispararEventoBuilder SetarProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia)
        {
            this.produtoServicoEmpresaReferencia = ObjectId.Parse(produtoServicoEmpresaReferencia);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoDispararEventoBuilder SetarPrecoVenda(decimal precoVenda)
        {
            this.precoVenda = precoVenda;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoDispararEvento Criar()
        {
            // Fields never set reach the constructor as ObjectId.Empty and 0. The leading false
            // makes every built event start unfired.
            return new AlterouPreco(false, this.empresaReferencia, this.produtoServicoEmpresaReferencia, this.precoVenda, this.Versao, this.Id);
        }
    }
}
