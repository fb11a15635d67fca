/*
 * Builds the detail item of a consumer fiscal document for a product, on top of the general
 * product item strategy. The constructor fills the product facade's description, tax benefit code
 * and fiscal exception from the dynamic item. Taxes come from the ICMS, PIS and COFINS processors,
 * plus IBS/CBS when configured. Tracking and medicine groups are skipped. Instanciar decides
 * whether this strategy applies to the item.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class ItemDocumentoFiscalConsumidorProdutoStrategy : ItemDocumentoFiscalProdutoStrategy
    {
        public ItemDocumentoFiscalConsumidorProdutoStrategy(dynamic @class, IConfiguracaoFacade configuracaoFacade, IEnumerable<IStrategy<IDetItemFacade>> itens) : base(@class, configuracaoFacade)
        {
            // With a null item the constructor stops after the base call and leaves the product
            // facade unfilled.
            if (((object)Class).IsNull())
            {
                return;
            }

            // The homologation text replaces the product description only in the homologation
            // environment with an empty item collection. The fiscal exception falls back to Nenhum
            // when NCMNBS does not convert to an NCM.
            ProdFacadeFactory.SetarDescricao((configuracaoFacade.TipoAmbiente == (int)TipoAmbiente.Homologacao && itens.IsEmpty() ? "NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : Class.Produto.Descricao))
                                .SetarCodigoBeneficioFiscal(Class.CodigoBeneficioFiscalUf)
                                .SetarExcecaoFiscal(((object)Class.NCMNBS).To<NCM>()?.ExcecaoFiscal ?? (int)ExcecaoFiscal.Nenhum);
        }

        /// <summary>
        /// Empty override, so no tracking group is produced.
        /// </summary>
        protected override void GerarRastro()
        {
            return;
        }

        /// <summary>
        /// Empty override, so no medicine group is produced.
        /// </summary>
        protected override void GerarGrupoMedicamento()
        {
            return;
        }

        protected override void SetarImpostos()
        {
            ImpostoFacadeFactory.SetarICMS(new Impostos.Icms.ICMSProcessor(((IItemDocumentoAuxiliarProduto)Class).Percentual).Obter())
                                .SetarPis(new Impostos.Pis.PisProcessor(((IItemDocumentoAuxiliar)Class).PIS).Obter())
                                .SetarCofins(new Impostos.Cofins.CofinsProcessor(((IItemDocumentoAuxiliar)Class).COFINS).Obter());

            // IBS/CBS is added only when the configuration asks for tax reform fields.
            if (ConfiguracaoFacade.GerarCamposReferenteReformaTributariaConsumo)
            {
                ImpostoFacadeFactory.SetarIbsCbs(new Impostos.IbsCbs.IBSCBSProcessor((IItemDocumentoAuxiliar)Class).Obter());
            }
        }

        public override IStrategy<IDetItemFacade> Instanciar()
        {
            // Null for Nfe documents or when the item's exact type is neither consumer product
            // sale type.
            if (ConfiguracaoFacade.TipoDocumento == Infrastructure.Crosscutting.Enum.TipoDocumento.Nfe
                || (!((object)Class).IsExactlyObject<ItemDocumentoFiscalSaidaProdutoNfce>() && !((object)Class).IsExactlyObject<ItemDocumentoFiscalSaidaProduto>()))
            {
                return null;
            }

            return this;
        }
    }
}
