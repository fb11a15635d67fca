/*
 * Models a company's table reservation stored as a MongoDB document, plus query filters over its
 * expiry time and table number. A reservation is either constructed directly or assembled
 * fluently: Criar returns an empty instance, each Com method changes that instance and returns it
 * for chaining, and Build copies the collected values into a new instance through the public
 * constructor. Each specification extension ANDs one condition onto an existing specification, so
 * several can be chained onto any starting filter.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    [CollectionName("ReservasMesa")]
    public class ReservaMesa : EntityBase, IEntityEmpresa
    {
        #region .. Properties ..

        private ObjectId empresaReferencia;
        private long numeroMesa;
        private string pessoa;
        private DateTime dataHora;
        private DateTime dataHoraExpiracao;
        private string observacao;

        #endregion .. Properties ..      

        #region .. Constructor ..

        /// <summary>
        /// Private, so outside code reaches it only through Criar; it starts with an empty Id that
        /// ComId can replace.
        /// </summary>
        private ReservaMesa()
        {
            Id = ObjectId.Empty;
        }

        /// <summary>
        /// When id is omitted the default ObjectId is assigned. Values pass through the protected
        /// setters unchecked.
        /// </summary>
        public ReservaMesa(ObjectId empresaReferencia, long numeroMesa, string pessoa, DateTime dataHora, DateTime dataHoraExpiracao, string observacao, ObjectId id = new ObjectId())
        {
            Id = id;

            EmpresaReferencia = empresaReferencia;
            NumeroMesa = numeroMesa;
            Pessoa = pessoa;
            DataHora = dataHora;
            DataHoraExpiracao = dataHoraExpiracao;
            Observacao = observacao;
        }
        #endregion .. Constructor ..

        #region .. Getters and Setters ..

        public virtual ObjectId EmpresaReferencia
        {
            get { return empresaReferencia; }
            protected set { empresaReferencia = value; }
        }

        public virtual long NumeroMesa
        {
            get { return numeroMesa; }
            protected set { numeroMesa = value; }
        }

        public virtual string Pessoa
        {
            get { return pessoa; }
            protected set { pessoa = value; }
        }

        public virtual DateTime DataHora
        {
            get { return dataHora; }
            protected set { dataHora = value; }
        }

        public virtual DateTime DataHoraExpiracao
        {
            get { return dataHoraExpiracao; }
            protected set { dataHoraExpiracao = value; }
        }

        public virtual string Observacao
        {
            get { return observacao; }
            protected set { observacao = value; }
        }

        #endregion .. Getters and Setters ..

        #region .. Factories ..

        public static ReservaMesa Criar()
            => new ReservaMesa();
        #endregion .. Factories ..

        #region .. Methods ..

        /// <summary>
        /// The TryParse result is ignored, so an unparsable string throws nothing and Id takes
        /// whatever TryParse outputs on failure, whereas ComEmpresaReferencia uses Parse and
        /// throws.
        /// </summary>
        public virtual ReservaMesa ComId(string id)
        {
            ObjectId.TryParse(id, out var _id);
            Id = _id;

            return this;
        }

        public virtual ReservaMesa ComEmpresaReferencia(string id)
        {
            EmpresaReferencia = ObjectId.Parse(id);
            return this;
        }

        public virtual ReservaMesa ComNumeroMesa(long numero)
        {
            NumeroMesa = numero;
            return this;
        }

        public virtual ReservaMesa ComPessoa(string pessoa)
        {
            Pessoa = pessoa;
            return this;
        }

        public virtual ReservaMesa ComDataHora(DateTime dataHora)
        {
            DataHora = dataHora;
            return this;
        }

        public virtual ReservaMesa ComDataHoraExpiracao(DateTime dataHoraExpiracao)
        {
            DataHoraExpiracao = dataHoraExpiracao;
            return this;
        }

        public virtual ReservaMesa ComObservacao(string observacao)
        {
            Observacao = observacao;
            return this;
        }

        /// <summary>
        /// Returns a new instance rather than this, so later Com calls on the builder leave the
        /// built reservation unchanged.
        /// </summary>
        public virtual ReservaMesa Build()
        {
            return new ReservaMesa(EmpresaReferencia, NumeroMesa, Pessoa, DataHora, DataHoraExpiracao, Observacao, Id);
        }

        #endregion .. Methods ..
    }

    public static class ReservaMesaSpecifications
    {
        /// <summary>
        /// DateTime.Now is local time read when the predicate is evaluated; the inclusive
        /// comparison keeps a reservation expiring exactly now.
        /// </summary>
        public static ISpecification<ReservaMesa> PorDataHoraExpiracaoValida(this ISpecification<ReservaMesa> specification)
           => new AndSpecification<ReservaMesa>(specification, new DirectSpecification<ReservaMesa>(x => x.DataHoraExpiracao >= DateTime.Now));
        /// <summary>
        /// Matches expiries more than 24 hours past: at 10:00 Tuesday, only reservations that
        /// expired before 10:00 Monday.
        /// </summary>
        public static ISpecification<ReservaMesa> PorDataHoraExpiradaAteDiaAnterior(this ISpecification<ReservaMesa> specification)
            => new AndSpecification<ReservaMesa>(specification, new DirectSpecification<ReservaMesa>(x => x.DataHoraExpiracao < DateTime.Now.AddDays(-1)));

        /// <summary>
        /// intervaloReserva is in hours and both bounds are exclusive: with 2 at 14:00, expiry must
        /// fall strictly between 14:00 and 16:00; zero or a negative value matches nothing.
        /// </summary>
        public static ISpecification<ReservaMesa> PorDataHoraExpiracao(this ISpecification<ReservaMesa> specification, int intervaloReserva)
           => new AndSpecification<ReservaMesa>(specification, new DirectSpecification<ReservaMesa>(x => x.DataHoraExpiracao > DateTime.Now && x.DataHoraExpiracao < DateTime.Now.AddHours(intervaloReserva)));

        public static ISpecification<ReservaMesa> PorNumero(this ISpecification<ReservaMesa> specification, long numero)
           => new AndSpecification<ReservaMesa>(specification, new DirectSpecification<ReservaMesa>(x => x.NumeroMesa == numero));

    }
}
