/*
 * Holds a promotional price for one item and links by ObjectId to a reference price and a company.
 * The parameterised constructor checks its arguments with AssertionConcern. The error messages are
 * resource templates filled with the parameter name and the concrete type name.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using DomainResources = MelriRa.Domain.Main.Resources.Messages;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes
{
    public class ItemPromocao
    {
        #region Properties

        public virtual ObjectId PrecoReferencia
        {
            get; protected set;
        }

        public virtual decimal PrecoPromocional
        {
            get; protected set;
        }

        public virtual ObjectId EmpresaReferencia
        {
            get; protected set;
        }

        #region Constructors

        /// <summary>
        /// Skips every check, so all properties keep their default values.
        /// </summary>
        public ItemPromocao()
        {
        }

        public ItemPromocao(ObjectId precoReferencia, decimal precoPromocional, ObjectId empresaReferencia)
        {
            AssertionConcern.AssertArgumentNotNull(precoReferencia,
                string.Format(DomainResources.exception_NaoPodeSerNulo, nameof(precoReferencia), this.GetType().Name));

            // Zero or negative prices are rejected, for example 0 or -1.5, while 0.01 passes; the
            // company reference is assigned with no check.
            AssertionConcern.AssertArgumentFalse(precoPromocional <= decimal.Zero,
                string.Format(DomainResources.exception_Invalido, nameof(precoPromocional), this.GetType().Name));
            this.PrecoReferencia = precoReferencia;
            this.PrecoPromocional = precoPromocional;

            this.EmpresaReferencia = empresaReferencia;
        }

        #endregion Constructors

        #endregion Properties
    }
}
