/*
 * Groups ICMS-named figures: situation code, base, rate, base reduction, credit, retained-ST
 * values and two flags. ImpostoDtoNull overrides all eleven properties to return zero or false.
 * KnownType lets DataContract serialization carry that subclass where ImpostoDto is expected.
 */
#region Diretivas

#endregion

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    using System.Runtime.Serialization;

    [KnownType(typeof(ImpostoDtoNull))]
    public class ImpostoDto
    {
        #region Propriedades
        
        public virtual int CodigoSituacaoTributaria { get; set; }

        public virtual decimal ValorBaseCalculoIcms { get; set; }

        public virtual decimal ValorIcms { get; set; }

        public virtual decimal PercentualIcms { get; set; }

        public virtual decimal PercentualReducaoBaseCalculoIcms { get; set; }

        public virtual decimal ValorCredito { get; set; }

        public virtual decimal ValorIcmsSTRetido { get; set; }

        public virtual decimal PercentualIcmsSTRetido { get; set; }

        public virtual decimal ValorBaseCalculoIcmsSTRetido { get; set; }

        public virtual bool IsOutraUf { get; set; }

        public virtual bool IsSimplesNacional { get; set; }

        #endregion
    }

    public class ImpostoDtoNull : ImpostoDto
    {
        #region Propriedades
        
        /// <summary>
        /// Only the getters are overridden. The setter inherited from ImpostoDto still writes into
        /// the base backing field, but reads on this object keep returning 0, decimal.Zero or
        /// false.
        /// </summary>
        public override int CodigoSituacaoTributaria => 0;

        public override decimal ValorBaseCalculoIcms => decimal.Zero;

        public override decimal ValorIcms => decimal.Zero;

        public override decimal PercentualIcms => decimal.Zero;

        public override decimal PercentualReducaoBaseCalculoIcms => decimal.Zero;

        public override decimal ValorCredito => decimal.Zero;

        public override decimal ValorIcmsSTRetido => decimal.Zero;

        public override decimal PercentualIcmsSTRetido => decimal.Zero;

        public override decimal ValorBaseCalculoIcmsSTRetido => decimal.Zero;

        public override bool IsOutraUf => false;

        public override bool IsSimplesNacional => false;

        #endregion
    }
}
