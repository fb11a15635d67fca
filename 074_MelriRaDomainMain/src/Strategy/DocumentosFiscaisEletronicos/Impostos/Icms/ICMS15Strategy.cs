/*
 * For situation code 15, Instanciar copies the origin and the ad rem group into a factory the
 * strategy keeps. This covers both the own part (taxed quantity, ad rem rate and value) and the
 * retained part (retained rate, retained value and retained quantity). Obter then builds the
 * IICMS15Facade from it. No base-calculation or percentage-of-value fields are set here.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMS15Strategy<TPercentual> : Strategy<TPercentual, IICMS15Facade> where TPercentual : IGrupoIcms15
    {
        public ICMS15Strategy(object @class) : base(@class)
        {
        }

        #region Proprieties

        /// <summary>
        /// Protected so derived strategies can reach the factory that Instanciar fills.
        /// </summary>
        protected readonly ICMS15FacadeFactory Icms15FacadeFactory = FluentFactory<ICMS15FacadeFactory>.Init();

        #endregion

        #region IStrategy Members

        public override IStrategy<IICMS15Facade> Instanciar()
        {
            // Any null source or situation code other than 15 ends with null.
            if (Class.IsNull() || !Class.SituacaoTributaria.Codigo.Equals(15)) return null;

            Icms15FacadeFactory.SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarQuantidadeTributada(Class.QuantidadeTributada)
                .SetarPercentualAdRem(Class.PercentualAdRem)
                .SetarValorAdRem(Class.ValorAdRem)
                .SetarPercentualAdRemRetido(Class.PercentualAdRemRetido)
                .SetarValorAdRemRetido(Class.ValorAdRemRetido)
                .SetarQuantidadeTributadaRetida(Class.QuantidadeTributadaRetida);
                                
            return this;
        }

        public override IICMS15Facade Obter()
        {
            return Icms15FacadeFactory.Criar();
        }

        #endregion
    }
}
