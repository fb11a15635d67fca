/*
 * Maps situation code 51, the deferral group, onto an IICMS51Facade. Instanciar loads origin, base
 * mode, reduction, tax benefit code, base, rate, operation value, deferral percentage, deferred
 * value, resulting value and FCP fields into the strategy's factory. Obter builds the facade from
 * it. No desoneration callback is used here.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Utils;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMS51Strategy<TPercentual> : Strategy<TPercentual, IICMS51Facade> where TPercentual : IGrupoIcms51
    {
        private readonly ICMS51FacadeFactory _iCMS51FacadeFactory = FluentFactory<ICMS51FacadeFactory>.Init();

        public ICMS51Strategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IICMS51Facade> Instanciar()
        {
            // Any code other than 51, or a null source, ends with null before the factory is
            // touched.
            if (Class.IsNull() || !Class.SituacaoTributaria.Codigo.Equals(51)) return null;

            _iCMS51FacadeFactory.SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarModalidadeBaseCalculo(Class.ModalidadeBaseCalculo.Codigo)
                .SetarPercentualReducao(Class.PercentualReducaoBaseCalculo)
                .SetarCodigoBeneficioFiscal(Class.CodigoBeneficioFiscal)
                .SetarValorBaseCalculo(Class.ValorBaseCalculo)
                .SetarPercentual(Class.PercentualIcms)
                .SetarValorOperacao(Class.ValorOperacao)
                .SetarPercentualDIF(Class.PercentualDiferimento)
                .SetarValorDIF(Class.ValorDiferido)
                .SetarValor(Class.Valor)
                .SetarValorBaseCalculoFCP(Class.ValorBaseCalculo)
                .SetarPercentualFCP(Class.PercentualFundoCombatePobrezaInterno)
                .SetarValorFCP(Class.ValorFundoCombatePobrezaInterno);

            return this;
        }

        public override IICMS51Facade Obter()
        {
            return _iCMS51FacadeFactory.Criar();
        }
    }
}
