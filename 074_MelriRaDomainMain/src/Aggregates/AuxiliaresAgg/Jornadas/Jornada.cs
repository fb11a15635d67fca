/*
 * Entity tagged with the collection name "Jornadas" and tied to an EmpresaReferencia, with an
 * opening time, a closing time and its BicoJornada entries. Whether it is open is derived once, at
 * construction, from the closing time. JornadaSpecification narrows any existing specification to
 * entries whose stored Status is Aberta.
 */
using System;
using System.Collections.Generic;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Jornadas
{
    [CollectionName("Jornadas")]
    public class Jornada : EntityBase, IEntityEmpresa
    {
        private StatusJornada _status;
        private ObjectId _empresaReferencia;
        private DateTime _abertura;
        private DateTime _fechamento;
        private IEnumerable<BicoJornada> _bicos;

        /// <summary>
        /// A Fechamento equal to DateTime.MinValue marks the entry as open: passing MinValue gives
        /// Aberta, and any other value, even one earlier than Abertura, gives Fechada. Status is
        /// fixed here, so a later change to Fechamento does not recompute it.
        /// </summary>
        public Jornada(ObjectId empresaReferencia, DateTime abertura, DateTime fechamento, IEnumerable<BicoJornada> bicos, ObjectId id = default(ObjectId))
            : base(id)
        {
            Status = fechamento == DateTime.MinValue ? StatusJornada.Aberta : StatusJornada.Fechada;
            EmpresaReferencia = empresaReferencia;
            Abertura = abertura;
            Fechamento = fechamento;
            Bicos = bicos;
        }

        public virtual StatusJornada Status
        {
            get { return _status; }
            protected set { _status = value; }
        }

        public virtual ObjectId EmpresaReferencia
        {
            get { return _empresaReferencia; }
            protected set { _empresaReferencia = value; }
        }

        public virtual DateTime Abertura
        {
            get { return _abertura; }
            protected set { _abertura = value; }
        }

        public virtual DateTime Fechamento
        {
            get { return _fechamento; }
            protected set { _fechamento = value; }
        }

        /// <summary>
        /// Unlike the other properties, this setter is public, so any code can replace the
        /// sequence. The constructor stores the caller's reference directly.
        /// </summary>
        public virtual IEnumerable<BicoJornada> Bicos
        {
            get { return _bicos; }
            set { _bicos = value; }
        }

        public Jornada()
        {
        }
    }

    public static class JornadaSpecification
    {
        /// <summary>
        /// Joins the given specification and an Aberta status test with AndSpecification, so a
        /// match must satisfy both. It tests the stored Status, not Fechamento.
        /// </summary>
        public static ISpecification<Jornada> PorJornadaAberta(this ISpecification<Jornada> specification)
        {
            return (new AndSpecification<Jornada>(specification, new DirectSpecification<Jornada>(x => x.Status == StatusJornada.Aberta)));
        }
    }
}
