/*
 * Keeps a typed-in IBS adjustment for the ZFM on top of what PercentualReformaTributaria already
 * holds, adding rates, a progressive ICMS share, presumed-credit data and an assessment period. It
 * takes on several roles at once through the interfaces it implements. Every property has a
 * protected setter, so only this class or a subclass can change the values.
 */
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualAjusteIbsNaZfmDigitado : PercentualReformaTributaria, IGrupoIbsCbs810, IPercentualReformaTributariaDigitado, IPercentualReformaTributaria, IPercentualCreditoPresumido, IApropriacaoCreditoPresumidoZfm, IPercentualEstornoCredito
    {
        /// <summary>
        /// Being a protected field, subclasses read and write the related document item directly.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;
        public virtual decimal AliquotaIbs { get; protected set; }
        public virtual decimal AliquotaCbs { get; protected set; }
        public virtual decimal PercentualIcmsProgressivo { get; protected set; }
        public virtual decimal PercentualCreditoPresumidoIbs { get; protected set; }
        public virtual decimal PercentualCreditoPresumidoCbs { get; protected set; }
        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; protected set; }
        public virtual decimal ValorCreditoPresumidoIbs { get; protected set; }
        public virtual decimal ValorCreditoPresumidoCbs { get; protected set; }
        /// <summary>
        /// Holds a full DateTime; under the parameterless constructor it stays DateTime.MinValue.
        /// </summary>
        public virtual DateTime AnoMesApuracao { get; protected set; }
        public virtual TipoClassificacaoCalculoCreditoPresumido TipoClassificacaoCalculoCreditoPresumido { get; protected set; }
        public virtual decimal ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado { get; protected set; }
    
        /// <summary>
        /// Sets nothing, so the base parameterless constructor runs and every decimal starts at
        /// zero.
        /// </summary>
        public PercentualAjusteIbsNaZfmDigitado()
        {
            
        }
    }
}
