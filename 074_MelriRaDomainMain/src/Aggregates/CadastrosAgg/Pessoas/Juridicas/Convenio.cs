using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas
{
    /// <summary>
    /// Classe Convenio
    /// </summary>
    /// <since>24/02/2014</since>
    public class Convenio 
    {
        #region Propriedades

        /// <summary>
        /// Gets or sets the desconto.
        /// </summary>
        /// <value>The desconto.</value>
        [MongoDB.Bson.Serialization.Attributes.BsonElement("PercentualDesconto")]
        public virtual decimal Desconto { get; protected set; }

        /// <summary>
        /// Gets or sets the tipo desconto.
        /// </summary>
        /// <value>The tipo desconto.</value>
        public virtual TipoDescontoConvenio TipoDesconto { get; protected set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="Convenio"/> .
        /// </summary>
        /// <param name="desconto">O desconto do convênio.</param>
        /// <param name="tipoDesconto">O tipo de desconto do convênio.</param>
        public Convenio(decimal desconto, TipoDescontoConvenio tipoDesconto)
        {
            // The discount must not be below zero. Since the check runs before any assignment, a
            // rejected value leaves no partly built agreement. The discount type is stored without
            // any check.
            AssertionConcern.AssertArgumentRange(desconto, decimal.Zero, decimal.MaxValue, string.Format(Messages.exception_Invalido, "Desconto", this.GetType().Name));
            // This is persisted under the BSON name PercentualDesconto, so renaming the property
            // does not change the stored field.
            this.Desconto = desconto;
            this.TipoDesconto = tipoDesconto;
        }
        /// <summary>
        /// Para uso no NHibernate.
        /// </summary>
        public Convenio(){}

        #endregion
    }
}
