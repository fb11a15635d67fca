/*
 * One stock lot becomes a traceability item facade. The constructor copies the lot's number,
 * quantity, manufacture date and expiry date into a fluent factory. Obter then builds the facade
 * from those stored settings.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class RastroStrategy : Strategy<IItemEstoqueLote, IRastroItemFacade>
    {
        /// <summary>
        /// It is configured once in the constructor and reused on every call to Obter.
        /// </summary>
        protected readonly RastroItemFacadeFactory RastroItemFacadeFactory;

        public RastroStrategy(IItemEstoqueLote @class)
            : base(@class)
        {
            // The values are read from the lot at construction time, so Obter builds from those
            // values.
            RastroItemFacadeFactory = FluentFactory<RastroItemFacadeFactory>.Init()
                                                                            .SetarNumero(Class.Numero)
                                                                            .SetarQuantidade(Class.Quantidade)
                                                                            .SetarDataFabricacao(Class.DataFabricacao)
                                                                            .SetarDataValidade(Class.DataValidade);
        }

        /// <summary>
        /// Each call runs Criar on the same configured factory.
        /// </summary>
        public override IRastroItemFacade Obter() => RastroItemFacadeFactory.Criar();
    }
}
