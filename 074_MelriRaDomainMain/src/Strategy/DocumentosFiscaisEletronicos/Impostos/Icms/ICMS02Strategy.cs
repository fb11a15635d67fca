/*
 * Does the same two-step mapping for situation code 2, the quantity-based variant. Instanciar
 * fills the factory with origin, taxed quantity, ad rem rate and ad rem value, and Obter builds
 * the IICMS02Facade from it.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMS02Strategy<TPercentual> : Strategy<TPercentual, IICMS02Facade> where TPercentual : IGrupoIcms02
    {
        private readonly ICMS02FacadeFactory _icms02FacadeFactory = FluentFactory<ICMS02FacadeFactory>.Init();

        public ICMS02Strategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IICMS02Facade> Instanciar()
        {
            // Returns null rather than throwing when Class is null or its situation code is not 2.
            if (Class.IsNull() || !Class.SituacaoTributaria.Codigo.Equals(2)) return null;

            _icms02FacadeFactory.SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarQuantidadeTributada(Class.QuantidadeTributada)
                .SetarPercentualAdRem(Class.PercentualAdRem)
                .SetarValorAdRem(Class.ValorAdRem);

            return this;
        }

        /// <summary>
        /// Reads the factory filled by Instanciar; without a prior Instanciar, nothing from Class
        /// has been set on it.
        /// </summary>
        public override IICMS02Facade Obter()
        {
            return _icms02FacadeFactory.Criar();
        }
    }
}
