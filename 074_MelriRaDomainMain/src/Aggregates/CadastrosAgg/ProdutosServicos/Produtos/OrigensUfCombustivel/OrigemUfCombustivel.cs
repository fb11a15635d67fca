/*
 * Holds the state entries that are the fuel's origins and exposes them as a proxy object built
 * through a fluent factory chain.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensUfCombustivel;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.OrigensUfCombustivel
{
    public class OrigemUfCombustivel
    {
        private IEnumerable<UfCombustivel> ufsOrigemCombustivel;

        public OrigemUfCombustivel(IEnumerable<UfCombustivel> ufCombustivel)
        {
            this.UfsOrigemCombustivel = ufCombustivel;
        }

        public OrigemUfCombustivel() { }

        public virtual IEnumerable<UfCombustivel> UfsOrigemCombustivel { get => ufsOrigemCombustivel; protected set => ufsOrigemCombustivel = value; }
        /// <summary>
        /// The getter has no backing field and runs the whole factory chain again on every read.
        /// </summary>
        public virtual IOrigemUfCombustivelProxy OrigemUfCombustivelProxy
        {
            // Select is deferred, so each entry's UfCombustivelProxy is read only when the
            // projection is enumerated; if UfsOrigemCombustivel is null, for example after the
            // parameterless constructor, Select throws ArgumentNullException.
            get => FluentFactory<OrigemUfCombustivelProxyFactory>
                      .Init()
                      .SetarUfCombustivel(UfsOrigemCombustivel
                                            .Select(x => x.UfCombustivelProxy))
                      .Criar();
        }
    }
}
