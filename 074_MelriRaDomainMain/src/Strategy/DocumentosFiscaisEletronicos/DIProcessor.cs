/*
 * Builds one import-declaration facade for an item of a fiscal document. AdicionarEstrategias
 * registers one strategy per declaration on the item with the base processor, and ObterResultado
 * passes each strategy's result to a factory that creates the combined facade.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class DIProcessor : Processor<IItemDocumentoFiscalProdutoImportacao, IDiFacade, IDiItemFacade>
    {
        public DIProcessor(IItemDocumentoFiscalProdutoImportacao item)
            : base(item)
        {

        }
        protected override void AdicionarEstrategias(IItemDocumentoFiscalProdutoImportacao pis)
        {
            foreach (var declaracao in pis.Declaracoes)
            {
                base.Adicionar(new DiStrategy(declaracao).Instanciar());
            }
        }

        protected override IDiFacade ObterResultado()
        {
            // If Lista is null, AdicionarListaDi receives null instead of an empty sequence. Null
            // entries become null items rather than throwing.
            return FluentFactory<DiFacadeFactory>.Init().AdicionarListaDi(Lista?.Select(x => x?.Obter())).Criar();
        }
    }
}
