/*
 * Wraps a contract status value. Instances are built fluently: Criar gives an empty object,
 * ComStatus sets the value, and Build creates the final instance through the validating
 * constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos
{
    using MelriRa.Domain.Main.Resources;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using TipoStatusContrato = MelriRa.Infrastructure.Crosscutting.Model.StatusContrato.TipoStatusContrato;

    public class StatusContrato
    {
        private TipoStatusContrato status;

        public virtual TipoStatusContrato Status
        {
            get
            {
                return this.status;
            }
            protected set
            {
                this.status = value;
            }
        }

        private StatusContrato()
        {
        }

        public StatusContrato(TipoStatusContrato status)
          : this()
        {
            // The null assertion runs here, so an instance made through Criar and ComStatus is
            // only checked when Build is called.
            AssertionConcern.AssertArgumentNotNull(status, string.Format(Messages.exception_NaoPodeSerNulo, "Status", this.GetType().Name));
            this.Status = status;
        }

        public virtual StatusContrato Build()
        {
            return new StatusContrato(this.Status);
        }

        /// <summary>
        /// Returns an instance with Status at its type's default, with no validation. It is meant
        /// to be filled by ComStatus and then passed to Build.
        /// </summary>
        public static StatusContrato Criar()
        {
            return new StatusContrato();
        }

        public virtual StatusContrato ComStatus(TipoStatusContrato status)
        {
            // This sets the value with no check and returns the same instance so calls can be
            // chained.
            this.Status = status;
            return this;
        }
    }
}
