/*
 * Builds the detail item of a consumer fiscal document for a service. It sets the service
 * description on the product facade, and Instanciar returns itself or null depending on whether it
 * applies.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class ItemDocumentoFiscalConsumidorServicoStrategy : ItemDocumentoFiscalServicoStrategy
    {
        private readonly IConfiguracaoFacade _configuracaoFacade;

        public ItemDocumentoFiscalConsumidorServicoStrategy(dynamic @class, IConfiguracaoFacade configuracaoFacade, IEnumerable<IStrategy<IDetItemFacade>> itens) : base(@class, configuracaoFacade)
        {
            // Stored before the null check, so Instanciar can read the document type even for a
            // null item.
            _configuracaoFacade = configuracaoFacade;

            if (((object)Class).IsNull())
            {
                return;
            }

            // The homologation text replaces the service description only in homologation with an
            // empty item collection.
            ProdFacadeFactory.SetarDescricao((configuracaoFacade.TipoAmbiente == (int)TipoAmbiente.Homologacao && itens.IsEmpty() ? "NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : Class.Servico.Descricao));
        }

        public override IStrategy<IDetItemFacade> Instanciar()
        {
            // Null for Nfe documents or when the item's exact type is neither service sale type.
            if (_configuracaoFacade.TipoDocumento == Infrastructure.Crosscutting.Enum.TipoDocumento.Nfe
                || (!((object)Class).IsExactlyObject<ItemDocumentoFiscalSaidaServicoNfce>() && !((object)Class).IsExactlyObject<ItemDocumentoFiscalSaidaServico>()))
            {
                return null;
            }

            return this;
        }
    }
}
