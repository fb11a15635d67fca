/*
 * Builds the ICMS group for tax situation code 60 by copying the retained ST, FCP ST and effective
 * ICMS values of Class into an ICMS60FacadeFactory. Instanciar returns null when the strategy does
 * not apply. Otherwise it loads the factory and returns itself. Obter then builds the facade from
 * that factory, so Instanciar must run first for the facade to carry these values.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMS60Strategy<TPercentual> : Strategy<TPercentual, IICMS60Facade>
        where TPercentual : IGrupoIcms60
    {
        /// <summary>
        /// Each strategy instance has its own factory. Instanciar fills it and Obter reads it, so
        /// both calls must go to the same object.
        /// </summary>
        readonly ICMS60FacadeFactory _facadeFactory = FluentFactory<ICMS60FacadeFactory>.Init();

        public ICMS60Strategy(object @class) : base(@class)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<IICMS60Facade> Instanciar()
        {
            // A null Class or any code other than 60 means the strategy does not apply, and the
            // caller gets null.
            if (Class.IsNull() || !Class.SituacaoTributaria.Codigo.Equals(60))
                return null;

            // Outbound fuel items, typed or not, get no ICMS60 group from this strategy.
            if (Class.ObterItem().IsExactlyObject<ItemDocumentoFiscalSaidaCombustivel>() || Class.ObterItem().IsExactlyObject<ItemDocumentoFiscalSaidaCombustivelDigitado>())
                return null;

            // For outbound or inbound product items and inbound fuel items, a product that is a
            // DerivadoPetroleoHistorico also yields null. Other item types skip this product
            // check.
            if (Class.ObterItem().IsExactlyObject<ItemDocumentoFiscalSaidaProduto>() || (Class.ObterItem().IsExactlyObject<ItemDocumentoFiscalEntradaProduto>() || (Class.ObterItem().IsExactlyObject<ItemDocumentoFiscalEntradaProdutoDigitado>() || (Class.ObterItem().IsExactlyObject<ItemDocumentoFiscalEntradaCombustivel>() || Class.ObterItem().IsExactlyObject<ItemDocumentoFiscalEntradaDigitadoCombustivel>()))))
                if (Class.ObterItem().ProdutoServico.Is<DerivadoPetroleoHistorico>())
                    return null;

            // The FCP ST retained base takes the same BaseCalculoStRetido value as the ST retained
            // base.
            _facadeFactory.SetarOrigem(Class.OrigemMercadoria.Codigo).SetarValorBaseCalculoSTRetido(Class.BaseCalculoStRetido).SetarValorSTRetido(Class.ValorIcmsStRetido).SetarValorIcmsSubstituto(Class.ValorIcmsSubstituto).SetarPercentualST(Class.PercentualSomaSubstituicaoTributariaFcp).SetarValorBaseCalculoFCPSTRetido(Class.BaseCalculoStRetido).SetarPercentualFCPSTRetido(Class.PercentualFundoCombatePobrezaStInterno).SetarValorFCPSTRetido(Class.ValorFundoCombatePobrezaStInterno).SetarPercentualReducaoBaseCalculoIcmsEfetivo(Class.PercentualReducaoBaseCalculoIcmsEfetivo).SetarValorBaseCalculoIcmsEfetivo(Class.BaseCalculoIcmsEfetivo).SetarPercentualIcmsEfetivo(Class.PercentualIcmsEfetivo).SetarValorIcmsEfetivo(Class.ValorIcmsEfetivo);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IICMS60Facade Obter()
        {
            // Creates the facade from the values Instanciar set on the factory.
            return _facadeFactory.Criar();
        }
    }
}
