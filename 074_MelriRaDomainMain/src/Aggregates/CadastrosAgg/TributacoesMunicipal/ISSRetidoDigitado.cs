/*
 * Holds an ISS-withheld tax entry whose figures are typed in and stored, not computed. The
 * constructor fixes the tax status code to the withheld value. All amounts and rates are plain
 * stored decimals, settable only from this class or subclasses. The one derived value,
 * PercentualReducaoBaseCalculo, is worked out from the stored base-percentage.
 */
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal {
    /// <summary>
    /// MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal.ISSRetidoDigitado
    /// </summary>
    public class ISSRetidoDigitado : ISSDigitado, IISSRetido, IISSNormal {

        #region Instance Constructors
        /// <summary>
        /// Every new instance, including one built empty for deserialization, starts with CstIss
        /// set to the withheld code.
        /// </summary>
        public ISSRetidoDigitado() {
            //To fill CstIss property
            this.CstIss = Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS.CSTISS.ISSRETIDO;
        }
        #endregion

        #region Instance Properties

        #region IISSRetidoVisivel
        public virtual decimal ValorIss { get; protected set; }
        public virtual decimal ValorReducaoBaseCalculo { get; protected set; }
        public virtual decimal Percentual { get; protected set; }
        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal ValorBaseCalculo { get; protected set; }
        public virtual decimal ValorIniciarRetencaoIss { get; protected set; }
        /// <summary>
        /// Read-only and computed on each read, so it always matches PercentualBaseCalculo. For
        /// example, a base percentage of 80 gives a reduction of 20.
        /// </summary>
        public virtual decimal PercentualReducaoBaseCalculo { get { return (100 - this.PercentualBaseCalculo); } }
        #endregion
        #endregion
    }
}
