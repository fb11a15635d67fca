/*
 * Carries the ICMS split between UFInicio and UFFim: the UFFim base, the poverty-fund, internal
 * and interstate rates, and the resulting fund and per-side amounts. ImpostoPartilhaDtoNull pins
 * all seven properties at decimal.Zero. It is registered through KnownType, so DataContract
 * serialization can send it in place of the base type.
 */
#region Diretivas

#endregion

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    using System.Runtime.Serialization;

    [KnownType(typeof(ImpostoPartilhaDtoNull))]
    public class ImpostoPartilhaDto
    {
        
        #region Propriedades
        
        public virtual decimal ValorBaseCalculoUFFim { get; set; }

        public virtual decimal PercentualFundoCombatePobreza { get; set; }

        public virtual decimal PercentualIcmsInterno { get; set; }

        public virtual decimal PercentualIcmsInterestadual { get; set; }

        public virtual decimal ValorFundoCombatePobreza { get; set; }

        public virtual decimal ValorIcmsUFFim { get; set; }

        public virtual decimal ValorIcmsUFInicio { get; set; }

        #endregion
    }

    public class ImpostoPartilhaDtoNull : ImpostoPartilhaDto
    {
        
        #region Propriedades
        
        /// <summary>
        /// Writes through the inherited setter are stored but never read back here. To hold real
        /// values, assign a new ImpostoPartilhaDto instead of filling in this object.
        /// </summary>
        public override decimal ValorBaseCalculoUFFim => decimal.Zero;

        public override decimal PercentualFundoCombatePobreza => decimal.Zero;

        public override decimal PercentualIcmsInterno => decimal.Zero;

        public override decimal PercentualIcmsInterestadual => decimal.Zero;

        public override decimal ValorFundoCombatePobreza => decimal.Zero;

        public override decimal ValorIcmsUFFim => decimal.Zero;

        public override decimal ValorIcmsUFInicio => decimal.Zero;

        #endregion
    }
}
