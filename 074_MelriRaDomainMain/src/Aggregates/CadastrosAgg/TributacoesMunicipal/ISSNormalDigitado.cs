/*
 * Holds the stated values of a normal ISS entry on top of ISSDigitado: the tax amount, the base,
 * the reduction and the percentages. These can be set only from this class or its subclasses. The
 * reduction percentage is not stored but derived from PercentualBaseCalculo on every read.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    public class ISSNormalDigitado : ISSDigitado, IISSNormal, IGrupoIssQn
    {
        public virtual decimal ValorIss { get; protected set; }
        public virtual decimal ValorReducaoBaseCalculo { get; protected set; }
        public virtual decimal Percentual { get; protected set; }
        public virtual decimal PercentualBaseCalculo { get; protected set; }
        /// <summary>
        /// Complement of the base percentage to 100: a PercentualBaseCalculo of 80 gives 20, and a
        /// base of 100 gives 0.
        /// </summary>
        public virtual decimal PercentualReducaoBaseCalculo
        {
            get { return (100 - this.PercentualBaseCalculo); }
        }

        public virtual decimal ValorBaseCalculo { get; protected set; }

        /// <summary>
        /// This is the only constructor, so every stored property starts at zero and can change
        /// only through the protected setters.
        /// </summary>
        public ISSNormalDigitado() : base() { }
    }
}
