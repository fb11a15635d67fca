/*
 * Builds the ISSQN facade for one service item. It offers the item to the Normal, Retido, Isento
 * and Substituto strategies, then returns the facade of the first strategy whose guards accepted
 * the item.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IssQn
{
    public class IssQnProcessor : Processor<IItemDocumentoFiscalServico, IISSQNFacade,
        IDocumentoFiscalCoreFacade>
    {
        public IssQnProcessor(IItemDocumentoFiscalServico item)
            : base(item)
        {
            // The item constructor registers the strategies straight away. The parameterless
            // constructor registers none.
            AdicionarEstrategias(item);
        }

        public IssQnProcessor()
        {
        }

        /// <summary>
        /// Estratégias da Strategy ISSQN
        /// </summary>
        /// <param name="item"></param>
        protected override void AdicionarEstrategias(IItemDocumentoFiscalServico item)
        {
            Adicionar(new ISSQNNormalStrategy<IItemDocumentoFiscalServico>(item).Instanciar());
            Adicionar(new ISSQNRetidoStrategy<IItemDocumentoFiscalServico>(item).Instanciar());
            Adicionar(new ISSQNIsentoStrategy<IItemDocumentoFiscalServico>(item).Instanciar());
            Adicionar(new ISSQNSubstitutoStrategy<IItemDocumentoFiscalServico>(item).Instanciar());
        }

        protected override IISSQNFacade ObterResultado()
        {
            // Strategies that did not apply are null, so the filter skips them. If no strategy
            // matched, ?. yields a null facade rather than throwing.
            return Lista.OfType<IStrategy<IISSQNFacade>>().FirstOrDefault(x => x != null)?.Obter();
        }
    }
}
