/*
 * Fills the product part of a service item with fixed barcode text, the operation's CFOP and its
 * composes-total flag, then chooses which tax groups to attach from the emission purpose of the
 * item's movement. For purpose 6, or purpose 5 with the reform-fields setting on, only IBS/CBS is
 * set. Otherwise PIS, PIS ST, COFINS, COFINS ST and ISSQN are set, and IBS/CBS is added only when
 * the setting is on.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Cofins;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IbsCbs;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IssQn;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Pis;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public abstract class ItemDocumentoFiscalServicoStrategy : ItemDocumentoFiscalBaseStrategy<IItemDocumentoFiscalServico>
    {
        /// <summary>
        /// Emission-purpose codes compared with the note's FinalidadeEmissaoNfe.Codigo to choose
        /// the tax path.
        /// </summary>
        private const int FinalidadeNotaCredito = 5;
        private const int FinalidadeNotaDebito = 6;

        protected ItemDocumentoFiscalServicoStrategy(object @class, IConfiguracaoFacade configuracaoFacade)
            : base(@class)
        {
            // With no wrapped item the constructor stops before reading OperacaoFiscal, so no
            // product or tax data is set.
            if (HelperObject.IsNull(this.Class))
                return;

            this.ProdFacadeFactory
                .SetarCodigoBarra("SEM GTIN")
                .SetarCodigoBarraDaUnidadeTributavel("SEM GTIN")
                .SetarCfop(this.Class.OperacaoFiscal.Cfop.Codigo)
                .SetarCompoeTotalDaNota(this.Class.OperacaoFiscal.IndicadorCompoeTotalDocumentoFiscal.Codigo);

            // Without a movement the product data stays filled but no tax group is set.
            var movimentacao = (Movimentacao)this.Class.ObterMovimentacao();
            if (HelperObject.IsNull(movimentacao))
                return;

            var finalidade = HelperObject.To<NotaFiscal>(movimentacao).FinalidadeEmissaoNfe.Codigo;
            // For example, purpose 6 takes this branch whatever the setting, while purpose 5 with
            // the setting off falls through to the PIS/COFINS/ISSQN path with no IBS/CBS.
            if (finalidade == FinalidadeNotaDebito
                || (finalidade == FinalidadeNotaCredito && configuracaoFacade.GerarCamposReferenteReformaTributariaConsumo))
            {
                this.ImpostoFacadeFactory
                    .SetarIbsCbs(new IBSCBSProcessor((IItemDocumentoAuxiliar)this.Class).Obter());

                // Returning here leaves PIS, COFINS and ISSQN unset for these notes.
                return;
            }

            this.ImpostoFacadeFactory
                .SetarPis(new PisProcessor((IPISCOFINS)this.Class.PIS).Obter())
                .SetarPisSt(new PisStProcessor((IPISCOFINS)this.Class.PIS).Obter())
                .SetarCofins(new CofinsProcessor((IPISCOFINS)this.Class.COFINS).Obter())
                .SetarCofinsSt(new CofinsStProcessor((IPISCOFINS)this.Class.COFINS).Obter())
                .SetarIssqn(new IssQnProcessor(this.Class).Obter());

            // Reached only for purposes other than 6, and other than 5 when the setting is on;
            // with the setting on, both groups are set.
            if (configuracaoFacade.GerarCamposReferenteReformaTributariaConsumo)
            {
                this.ImpostoFacadeFactory
                    .SetarIbsCbs(new IBSCBSProcessor((IItemDocumentoAuxiliar)this.Class).Obter());
            }
        }

        /// <summary>
        /// Sets no product or tax data.
        /// </summary>
        public ItemDocumentoFiscalServicoStrategy()
        { }
    }
}
