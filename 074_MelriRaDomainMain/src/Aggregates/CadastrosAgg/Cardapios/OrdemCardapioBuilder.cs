/*
 * Collects a company reference and an item list, then creates an OrdemCardapio in Criar with the
 * Id inherited from EntityBaseFactory.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios {
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using MongoDB.Bson;

    public class OrdemCardapioBuilder : EntityBaseFactory<OrdemCardapioBuilder> {
        private ObjectId _empresaReferencia;
        private IEnumerable<ItemOrdemCardapio> _itens;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrdemCardapioBuilder SetarEmpresaReferencia(string empresaReferencia) {
            // An unparsable string leaves the default ObjectId without any error.
            ObjectId.TryParse(empresaReferencia, out _empresaReferencia);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrdemCardapioBuilder SetarItens(IEnumerable<ItemOrdemCardapio> itens) {
            _itens = itens;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual OrdemCardapio Criar() {
            // _itens stays null unless SetarItens ran, and AdicionarCardapio on the result would
            // then throw.
            return new OrdemCardapio(_empresaReferencia, _itens, Id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OrdemCardapioBuilder() {
        }
    }
}
