/*
 * Maps situation code 53, the ad rem group with deferral, onto an IICMS53Facade. Instanciar loads
 * origin, taxed quantity, ad rem rate, deferral percentage, operation and deferred ICMS values and
 * ad rem value into the strategy's factory. Obter builds the facade from it.
 */
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMS53Strategy<TPercentual> : Strategy<TPercentual, IICMS53Facade> where TPercentual : IGrupoIcms53
    {
        public ICMS53Strategy(object @class) : base(@class)
        {
        }

        #region Propriedades

        /// <summary>
        /// Created once per strategy instance, so each Instanciar call writes into this same
        /// factory.
        /// </summary>
        private readonly ICMS53FacadeFactory _iCMS53FacadeFactory = FluentFactory<ICMS53FacadeFactory>.Init();
        
        #endregion

        #region Strategy Override

        public override IStrategy<IICMS53Facade> Instanciar()
        {
            // A null source or a code other than 53 returns null.
            if (Class.IsNull() || !Class.SituacaoTributaria.Codigo.Equals(53)) return null;

            _iCMS53FacadeFactory.SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarQuantidadeTributada(Class.QuantidadeTributada)
                .SetarPercentualAdRem(Class.PercentualAdRem)
                .SetarPercentualDiferimento(Class.PercentualDiferimento)
                .SetarValorIcmsMonoOp(Class.ValorIcmsMonoOp)
                .SetarValorIcmsDiferido(Class.ValorIcmsMonoDif)
                .SetarValorAdRem(Class.ValorAdRem);

            return this;
        }

        public override IICMS53Facade Obter()
        {
            return _iCMS53FacadeFactory.Criar();
        }
        #endregion
    }
}
