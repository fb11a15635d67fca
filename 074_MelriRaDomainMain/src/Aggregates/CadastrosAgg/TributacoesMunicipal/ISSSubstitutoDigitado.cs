/*
 * Holds an ISS substitute tax entry whose figures are typed in and stored, mirroring the computed
 * substitute type with plain settable values. The constructor sets the tax status code to the
 * substitute value. Only PercentualReducaoBaseCalculo is derived, from the stored base percentage.
 */
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal {
    /// <summary>
    /// MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal.ISSSubstitutoDigitado
    /// </summary>
    public class ISSSubstitutoDigitado : ISSDigitado, IGrupoIssQn, IISSSubstituto, IISSNormal {

        #region Constructors
        public ISSSubstitutoDigitado() {
            //Para Preencher propriedade, não mover
            this.CstIss = Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS.CSTISS.ISSSUBSTITUTO;
        }
        #endregion

        #region Instance Properties

        #region IIssVisivel
        public virtual decimal ValorIss { get; protected set; }
        public virtual decimal ValorReducaoBaseCalculo { get; protected set; }
        public virtual decimal Percentual { get; protected set; }
        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal ValorBaseCalculo { get; protected set; }
        /// <summary>
        /// Unlike ValorReducaoBaseCalculo, which is stored, this is computed as 100 minus
        /// PercentualBaseCalculo. The two are not checked against each other.
        /// </summary>
        public virtual decimal PercentualReducaoBaseCalculo { get { return (100 - this.PercentualBaseCalculo); } }
        #endregion
        #endregion
    }
}
