/*
 * Models a pharmacist by the CRF it holds; Crf is set at construction, or by subclasses through
 * its protected setter.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class Farmaceutico
    {
        public virtual CRF Crf { get; protected set; }



        public Farmaceutico(CRF crf)
        {
            AssertionConcern.AssertArgumentNotNull(crf, string.Format(Resources.Messages.exception_Invalido, "Crf", GetType().Name));

            this.Crf = crf;
        }

        /// <summary>
        /// Leaves Crf unset and skips the null check on crf.
        /// </summary>
        public Farmaceutico()
        {
        }
    }
}
