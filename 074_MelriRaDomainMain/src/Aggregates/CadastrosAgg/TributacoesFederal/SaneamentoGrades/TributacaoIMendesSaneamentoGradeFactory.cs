/*
 * Builder that collects a Grupo and up to four ObjectId references through chained Setar calls.
 * Criar then turns them into exactly one grade subtype. Only the first non-empty reference is
 * used, checked in the order Federal, Estadual, IbsCbs, Is. Values stay in the factory between
 * calls, so reusing one instance carries earlier settings into the next Criar.
 */
using MongoDB.Bson;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    public class TributacaoIMendesSaneamentoGradeFactory : EntityBaseFactory<TributacaoIMendesSaneamentoGradeFactory>
    {
        /// <summary>
        /// Each reference stays default(ObjectId) until its setter runs.
        /// </summary>
        private Grupo grupo;
        private ObjectId tributacaoFederalReferencia;
        private ObjectId tributacaoEstadualReferencia;
        private ObjectId tributacaoIbsCbsReferencia;
        private ObjectId tributacaoIsReferencia;


        public virtual TributacaoIMendesSaneamentoGradeFactory SetarGrupo(Grupo grupo)
        {
            this.grupo = grupo;
            return this;
        }


        public virtual TributacaoIMendesSaneamentoGradeFactory SetarTributacaoFederalReferencia(ObjectId tributacaoFederalReferencia)
        {
            this.tributacaoFederalReferencia = tributacaoFederalReferencia;
            return this;
        }


        public virtual TributacaoIMendesSaneamentoGradeFactory SetarTributacaoEstadualReferencia(ObjectId tributacaoEstadualReferencia)
        {
            this.tributacaoEstadualReferencia = tributacaoEstadualReferencia;
            return this;
        }

        public virtual TributacaoIMendesSaneamentoGradeFactory SetarTributacaoIbsCbsReferencia(ObjectId tributacaoIbsCbsReferencia)
        {
            this.tributacaoIbsCbsReferencia = tributacaoIbsCbsReferencia;
            return this;
        }


        public virtual TributacaoIMendesSaneamentoGradeFactory SetarTributacaoIsReferencia(ObjectId tributacaoIsReferencia)
        {
            this.tributacaoIsReferencia = tributacaoIsReferencia;
            return this;
        }


        /// <summary>
        /// The checks run in a fixed order, so when both the federal and Estadual references are
        /// set, the federal one wins and the Estadual one is dropped. The Is subtype is the
        /// fallback and is built even when no reference was set at all. Id is inherited from
        /// EntityBaseFactory.
        /// </summary>
        public virtual TributacaoIMendesSaneamentoGradeBase Criar()
        {
            // Federal
            if (!tributacaoFederalReferencia.IsDefaultOrEmpty())
                return new TributacaoIMendesSaneamentoGradeFederal(this.tributacaoFederalReferencia, grupo, Id);

            // Estadual
            if (!tributacaoEstadualReferencia.IsDefaultOrEmpty())
                return new TributacaoIMendesSaneamentoGradeEstadual(this.tributacaoEstadualReferencia, grupo, Id);

            // IBS CBS
            if (!tributacaoIbsCbsReferencia.IsDefaultOrEmpty())
                return new TributacaoIMendesSaneamentoGradeIbsCbs(this.tributacaoIbsCbsReferencia, grupo, Id);

            return new TributacaoIMendesSaneamentoGradeIs(tributacaoIsReferencia, grupo, Id);
        }
    }
}
