/*
 * Builds the detail entries of an electronic fiscal document by passing every item through a fixed
 * list of nine strategies and handing each built result to Adicionar. The result maps each
 * collected entry to its detail facade through Obter. Seven strategies also receive Lista, the
 * list being filled, so they can see the entries added before them. Start runs inside the
 * constructor, so the list is filled before any call to ObterResultado.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class ItemProcessor : Processor<IDocumentoFiscalEletronico, IEnumerable<IDetItemFacade>, IDetItemFacade>
    {
        public ItemProcessor(IDocumentoFiscalEletronico documento, IConfiguracaoFacade configuracaoFacade) : base(documento)
        {
            // For a null document no strategy runs, and Lista stays as the base left it.
            if (documento != null)
                Start(documento, configuracaoFacade);
        }

        private void Start(IDocumentoFiscalEletronico documento, IConfiguracaoFacade configuracaoFacade)
        {
            // Items are handled in document order, and all nine strategies run for one item before
            // the next item starts.
            foreach (var item in documento.Itens)
            {
                this.Adicionar(new ItemDocumentoFiscalConsumidorProdutoStrategy(item, configuracaoFacade, this.Lista).Instanciar());
                this.Adicionar(new ItemDocumentoFiscalConsumidorServicoStrategy(item, configuracaoFacade, this.Lista).Instanciar());
                this.Adicionar(new ItemDocumentoFiscalConsumidorCombustivelStrategy(item, configuracaoFacade, this.Lista).Instanciar());
                this.Adicionar(new ItemDocumentoFiscalNormalProdutoStrategy(item, configuracaoFacade, this.Lista).Instanciar());
                this.Adicionar(new ItemDocumentoFiscalNormalServicoStrategy(item, configuracaoFacade, this.Lista).Instanciar());
                this.Adicionar(new ItemDocumentoFiscalNormalCombustivelStrategy(item, configuracaoFacade, this.Lista).Instanciar());
                this.Adicionar(new ItemDocumentoFiscalNormalEntradaCombustivelStrategy(item, configuracaoFacade, this.Lista).Instanciar());
                // The export and import strategies are built without Lista, so the entries added
                // earlier are not passed to them.
                this.Adicionar(new ItemDocumentoFiscalProdutoExportacaoStrategy(item, configuracaoFacade).Instanciar());
                this.Adicionar(new ItemDocumentoFiscalImportacaoProdutoStrategy(item, configuracaoFacade).Instanciar());
            }
        }

        /// <summary>
        /// Left empty because the strategies are added in Start, not through this hook.
        /// </summary>
        protected override void AdicionarEstrategias(IDocumentoFiscalEletronico documento)
        {
        }
        /// <summary>
        /// Select is deferred, so Obter runs on each entry only when the result is enumerated, and
        /// again on each further enumeration.
        /// </summary>
        protected override IEnumerable<IDetItemFacade> ObterResultado() =>
            this.Lista.Select(x => x.Obter());
    }
}
