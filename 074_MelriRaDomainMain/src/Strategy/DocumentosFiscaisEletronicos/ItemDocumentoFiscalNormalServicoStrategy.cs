/*
 * Service items get the same selection strategy as product items. Construction may set a fixed
 * description on the inherited ProdFacadeFactory. Instanciar accepts only three service item types
 * and only when TipoDocumento is NaoAplica, and it returns null in every other case.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

using System.Collections;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class ItemDocumentoFiscalNormalServicoStrategy : ItemDocumentoFiscalServicoStrategy
    {
        /// <summary>
        /// Stored so that Instanciar can check TipoDocumento later.
        /// </summary>
        private readonly IConfiguracaoFacade _configuracaoFacade;

        public ItemDocumentoFiscalNormalServicoStrategy(
            object @class,
            IConfiguracaoFacade configuracaoFacade,
            IEnumerable<IStrategy<IDetItemFacade>> itens)
            : base(@class, configuracaoFacade)
        {
            _configuracaoFacade = configuracaoFacade;

            // A null item returns at once, so no description is set.
            if (Class.IsNull())
                return;

            // This needs all three to hold together: TipoAmbiente equal to 2, empty itens and an
            // OrientacaoDanfe code of 6 on the movement. A movement that is absent or cannot be
            // converted makes the comparison false.
            if (configuracaoFacade.TipoAmbiente == 2 && itens.IsEmpty<IStrategy<IDetItemFacade>>() && Class.ObterMovimentacao()?.To<DocumentoFiscalEletronico>()?.OrientacaoDanfe.Codigo == 6)
                ProdFacadeFactory.SetarDescricao("NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL");
        }

        public override IStrategy<IDetItemFacade> Instanciar()
        {
            // Any TipoDocumento other than NaoAplica rejects the item outright. Otherwise Class
            // must be one of the three listed service item types.
            if (_configuracaoFacade.TipoDocumento != Infrastructure.Crosscutting.Enum.TipoDocumento.NaoAplica ||
                (!Class.IsExactlyObject<ItemDocumentoFiscalEntradaServicoDigitado>() &&
                !Class.IsExactlyObject<ItemDocumentoFiscalSaidaServicoDigitado>() &&
                !Class.IsExactlyObject<ItemDocumentoFiscalSaidaServico>()))
                return null;

            return this;
        }
    }
}
