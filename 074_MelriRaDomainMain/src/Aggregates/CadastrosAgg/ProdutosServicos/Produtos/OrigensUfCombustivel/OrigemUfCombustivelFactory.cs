/*
 * Fluent builder that stores a sequence of UfCombustivel entries and passes it to a new
 * OrigemUfCombustivel in Criar. If SetarUfsOrigem is never called, Criar passes null.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.OrigensUfCombustivel
{
    public class OrigemUfCombustivelFactory : EntityBaseFactory<OrigemUfCombustivelFactory>
    {
        private IEnumerable<UfCombustivel> _ufCombustivel;

        public virtual OrigemUfCombustivelFactory SetarUfsOrigem(IEnumerable<UfCombustivel> ufCombustivel)
        {
            // The sequence reference is kept as given. It is not enumerated or copied here.
            _ufCombustivel = ufCombustivel;
            return this;
        }

        public virtual OrigemUfCombustivel Criar()
        {
            return new OrigemUfCombustivel(_ufCombustivel);
        }
    }
}
