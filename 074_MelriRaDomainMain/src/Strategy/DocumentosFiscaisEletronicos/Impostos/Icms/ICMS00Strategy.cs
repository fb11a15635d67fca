/*
 * Maps a tax group whose situation code is 0 onto an ICMS00 facade in two steps. Instanciar checks
 * the code and loads origin, base-calculation mode, base, rate, value and FCP rate and value into
 * a factory the strategy holds. Obter then asks that factory to build the facade.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMS00Strategy<TPercentual> : Strategy<TPercentual, IICMS00Facade> where TPercentual : IGrupoIcms00
    {
        private readonly ICMS00FacadeFactory _icms00FacadeFactory = FluentFactory<ICMS00FacadeFactory>.Init();

        public ICMS00Strategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IICMS00Facade> Instanciar()
        {
            // A null source or any other situation code yields null, so callers must check the
            // result before calling Obter.
            if (Class.IsNull() || !Class.SituacaoTributaria.Codigo.Equals(0)) return null;

            _icms00FacadeFactory.SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarModalidadeBaseCalculo(Class.ModalidadeBaseCalculo.Codigo)
                .SetarValorBaseCalculo(Class.ValorBaseCalculo)
                .SetarPercentual(Class.PercentualIcms)
                .SetarValor(Class.Valor)
                .SetarPercentualFCP(Class.PercentualFundoCombatePobrezaInterno)
                .SetarValorFCP(Class.ValorFundoCombatePobrezaInterno);

            return this;
        }

        /// <summary>
        /// Builds from whatever the last Instanciar set on the factory, so it should run only after
        /// Instanciar returned this.
        /// </summary>
        public override IICMS00Facade Obter()
        {
            return _icms00FacadeFactory.Criar();
        }
    }
}
