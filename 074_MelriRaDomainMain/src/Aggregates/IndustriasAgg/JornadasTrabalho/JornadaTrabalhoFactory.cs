/*
 * Builds a JornadaTrabalho fluently. It stores the work days and the company reference as given
 * and converts and checks them only in Criar.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.JornadasTrabalho
{
    public class JornadaTrabalhoFactory : EntityBaseFactory<JornadaTrabalhoFactory>
    {
        private IEnumerable<DiaTrabalho> _DiasTrabalho;
        /// <summary>
        /// The reference is kept as a string and becomes an ObjectId only when Criar runs.
        /// </summary>
        private string _EmpresaReferencia;

        #region [ Métodos ]

        public virtual JornadaTrabalhoFactory SetarDiasTrabalho(IEnumerable<DiaTrabalho> diasTrabalho)
        {
            _DiasTrabalho = diasTrabalho;
            return this;
        }
        public virtual JornadaTrabalhoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            _EmpresaReferencia = empresaReferencia;
            return this;
        }
        /// <summary>
        /// TryParseReferencia turns the stored string into the ObjectId. The seven-day rule is
        /// enforced by the JornadaTrabalho constructor here, not when the days are set.
        /// </summary>
        public virtual JornadaTrabalho Criar()
        {
            return new JornadaTrabalho(_DiasTrabalho, _EmpresaReferencia.TryParseReferencia(), Id);
        }

        #endregion [ Métodos ]
    }
}
