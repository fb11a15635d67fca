/*
 * Maps one Volume to a volume item facade. The constructor copies quantity, species, brand,
 * numbering and net and gross weights into a factory held per instance. Obter builds the item from
 * that factory.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Infrastructure.Crosscutting;

    public class VolumeStrategy : Strategy<Volume, IVolItemFacade>
    {
        /// <summary>
        /// Filled once by the object constructor; the parameterless constructor leaves it unset.
        /// </summary>
        protected readonly VolItemFacadeFactory VolItemFacadeFactory = FluentFactory<VolItemFacadeFactory>.Init();

        public VolumeStrategy(Object @class) : base(@class)
        {
            // The values are copied at construction, so later changes to the Volume don't reach
            // this strategy.
            VolItemFacadeFactory.SetarQuantidade(base.Class.Quantidade)
                                .SetarEspecie(base.Class.Especie)
                                .SetarMarca(base.Class.Marca)
                                .SetarNumeracao(base.Class.Numeracao)
                                .SetarPesoLiquido(base.Class.PesoLiquido)
                                .SetarPesoBruto(base.Class.PesoBruto);
        }

        public VolumeStrategy()
        {
        }

        public override IVolItemFacade Obter()
        {
            // Builds a new item from the values copied at construction; each call gives a separate
            // object.
            return VolItemFacadeFactory.Criar();
        }
    }
}
