/*
 * Builds an ICMSST facade for situation code 60, but only for certain items. The item from
 * ObterItem must not match either of the two Nfce item types or
 * ItemDocumentoFiscalSaidaProdutoDigitado, and its ProdutoServico must be a
 * DerivadoPetroleoHistorico. Instanciar screens Class first by code and then by these item and
 * product types. Only after that does it copy origin, CST, the retained ST and FCP ST figures, the
 * destination ST fields, the substitute ICMS and the effective ICMS fields into the factory. Obter
 * builds the facade from that factory and is meaningful only after a non-null Instanciar.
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
    public class ICMSSTStrategy<TPercentual> : Strategy<TPercentual, IICMSSTFacade>
        where TPercentual : IGrupoIcmsST
    {
        private readonly ICMSSTFacadeFactory _iCMSTFacadeFactory = FluentFactory<ICMSSTFacadeFactory>.Init();

        public ICMSSTStrategy(object @class) : base(@class)
        {
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IStrategy<IICMSSTFacade> Instanciar()
        {
            // Only code 60 passes; a null Class also returns null.
            if (HelperObject.IsNull(Class) || !Class.SituacaoTributaria.Codigo.Equals(60)) return null;

            // Rejects items matched by IsExactlyObject against either Nfce item type, and any item
            // whose ProdutoServico is not a DerivadoPetroleoHistorico. ObterItem is called anew
            // for each test.
            if (HelperObject.IsExactlyObject<ItemDocumentoFiscalSaidaCombustivelNfce>(Class.ObterItem()) || HelperObject.IsExactlyObject<ItemDocumentoFiscalSaidaProdutoNfce>(Class.ObterItem()) || !HelperObject.Is<DerivadoPetroleoHistorico>(Class.ObterItem().ProdutoServico))
            {
                return null;
            }

            // Once past the check above, the product is always a DerivadoPetroleoHistorico, so the
            // inner test holds. As a result, every item matched as
            // ItemDocumentoFiscalSaidaProdutoDigitado returns null.
            if (HelperObject.IsExactlyObject<ItemDocumentoFiscalSaidaProdutoDigitado>(Class.ObterItem()))
            {
                if (HelperObject.Is<DerivadoPetroleoHistorico>(Class.ObterItem().ProdutoServico)) return null;
            }

            _iCMSTFacadeFactory
                .SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarCst(Class.SituacaoTributaria.Codigo)
                .SetarPercentualST(Class.PercentualSomaSubstituicaoTributariaFcp)
                .SetarValorBaseCalculoSTRetido(Class.BaseCalculoStRetido)
                .SetarValorSTRetido(Class.ValorIcmsStRetido)
                .SetarValorBaseCalculoSTDestino(Class.PercentualSubstituicaoTributaria)
                .SetarValorSTDestino(Class.ValorIcmsStDestino)
                .SetarValorIcmsSubstituto(Class.ValorIcmsSubstituto)
                .SetarValorBaseCalculoFCPSTRetido(Class.BaseCalculoStRetido)
                .SetarPercentualFCPSTRetido(Class.PercentualFundoCombatePobrezaStInterno)
                .SetarValorFCPSTRetido(Class.ValorFundoCombatePobrezaStInterno)
                .SetarPercentualReducaoBaseCalculoIcmsEfetivo(Class.PercentualReducaoBaseCalculoIcmsEfetivo)
                .SetarValorBaseCalculoIcmsEfetivo(Class.BaseCalculoIcmsEfetivo)
                .SetarPercentualIcmsEfetivo(Class.PercentualIcmsEfetivo)
                .SetarValorIcmsEfetivo(Class.ValorIcmsEfetivo);

            return this;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IICMSSTFacade Obter()
        {
            return _iCMSTFacadeFactory.Criar();
        }
    }
}
