/*
 * Models a company's work schedule, stored in the JornadasTrabalho collection. It holds exactly
 * seven DiaTrabalho entries and a company reference. It derives from EntityBase, so it carries an
 * id but no active flag or version.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.JornadasTrabalho
{
    [CollectionName("JornadasTrabalho")]
    public class JornadaTrabalho : EntityBase, IEntityEmpresa
    {
        public JornadaTrabalho(IEnumerable<DiaTrabalho> diasTrabalho, ObjectId empresaReferencia, ObjectId id = default(ObjectId)) : base(id)
        {
            // The input is turned into a list once, so the count check and the stored property see
            // the same items.
            var diasTrabalhoLista = diasTrabalho.ToListEmptyWhenNull();
            // Any count other than seven fails, whether six, eight or an empty input.
            AssertionConcern.AssertArgumentTrue(diasTrabalhoLista.Count == 7, string.Format(Messages.exception_Invalido, "DiasTrabalho", this.GetType().Name));
            DiasTrabalho = diasTrabalhoLista;
            EmpresaReferencia = empresaReferencia;
        }
        
        #region [ Properties ]

        public virtual IEnumerable<DiaTrabalho> DiasTrabalho { get; protected set; }
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        #endregion [ Properties ]

        /// <summary>
        /// This constructor skips the seven-day check and leaves DiasTrabalho unset.
        /// </summary>
        public JornadaTrabalho()
        {
        }
    }
}
