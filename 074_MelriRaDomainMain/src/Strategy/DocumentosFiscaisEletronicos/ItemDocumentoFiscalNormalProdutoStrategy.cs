/*
 * Both the product-item strategy and the service-item strategy decide whether they apply to a
 * fiscal-document item, and the product one is built here. The constructor may first set a fixed
 * description on the inherited ProdFacadeFactory. Instanciar then returns this strategy only for
 * specific product item types, and null otherwise, which lets a caller pick among alternatives.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

using System.Collections;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class ItemDocumentoFiscalNormalProdutoStrategy : ItemDocumentoFiscalProdutoStrategy
    {
        /// <summary>
        /// Kept so that Instanciar can read TipoDocumento after construction.
        /// </summary>
        private readonly IConfiguracaoFacade _configuracaoFacade;

        public ItemDocumentoFiscalNormalProdutoStrategy(
            object @class,
            IConfiguracaoFacade configuracaoFacade,
            IEnumerable<IStrategy<IDetItemFacade>> itens)
            : base(@class, configuracaoFacade)
        {
            _configuracaoFacade = configuracaoFacade;

            // With no item there is nothing to check, so the description step is skipped.
            if (Class.IsNull())
                return;

            // The description is set only when TipoAmbiente is 2, the itens passed in are empty
            // and the movement's OrientacaoDanfe code is 6. The null-conditionals send a missing
            // movement, or one that is not a DocumentoFiscalEletronico, into the false branch.
            if (configuracaoFacade.TipoAmbiente == 2 && itens.IsEmpty<IStrategy<IDetItemFacade>>() && Class.ObterMovimentacao()?.To<DocumentoFiscalEletronico>()?.OrientacaoDanfe.Codigo == 6)
                ProdFacadeFactory.SetarDescricao("NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");
        }

        public override IStrategy<IDetItemFacade> Instanciar()
        {
            // A null result means this strategy does not apply. That is the case when
            // TipoDocumento is anything other than NaoAplica, or when Class is none of the five
            // listed product item types.
            if (_configuracaoFacade.TipoDocumento != Infrastructure.Crosscutting.Enum.TipoDocumento.NaoAplica ||
                (!Class.IsExactlyObject<ItemDocumentoFiscalEntradaProduto>() &&
                !Class.IsExactlyObject<ItemDocumentoFiscalEntradaProdutoDigitado>() &&
                !Class.IsExactlyObject<ItemDocumentoFiscalSaidaProduto>() &&
                !Class.IsExactlyObject<ItemDocumentoFiscalSaidaProdutoDigitado>() &&
                !Class.IsExactlyObject<ItemDocumentoFiscalSaidaProdutoSuframa>()))
                return null;

            return this;
        }
    }
}
