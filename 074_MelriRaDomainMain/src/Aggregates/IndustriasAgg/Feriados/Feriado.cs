/*
 * Models a company holiday, stored in the Feriados collection, that is checked once when built and
 * can repeat every year. The main constructor checks the description and the date range before
 * storing anything. It then keeps the raw dates in backing fields. For a yearly holiday, the
 * DataInicial and DataFinal getters swap the stored year for the current one each time they are
 * read. The parameterless constructor sets nothing and runs none of these checks.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Feriados
{
    [CollectionName("Feriados")]
    public class Feriado : Entity, IEntityEmpresa, IFeriado
    {
        private DateTime _DataInicial;
        private DateTime _DataFinal;
        private string _Descricao;
        private bool _Anualmente;
        private ObjectId _EmpresaReferencia;

        public Feriado(string descricao, bool anualmente, DateTime dataInicial, DateTime dataFinal, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) : base(ativo, versao, id)
        {
            // The description must have at least one character, so an empty string fails here.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));
            // Requiring a date later than DateTime.MinValue rejects a default(DateTime) that was
            // never filled in.
            AssertionConcern.AssertArgumentTrue(dataInicial > DateTime.MinValue, string.Format(Messages.exception_Invalido, "DataInicial", this.GetType().Name));
            AssertionConcern.AssertArgumentTrue(dataFinal > DateTime.MinValue, string.Format(Messages.exception_Invalido, "DataFinal", this.GetType().Name));
            // This range check compares the raw arguments as given. The current-year swap in the
            // getters plays no part in it.
            AssertionConcern.AssertArgumentTrue(dataFinal >= dataInicial, "Data final deve ser maior ou igual a data inicial.");
            Descricao = descricao;
            Anualmente = anualmente;
            DataInicial = dataInicial;
            DataFinal = dataFinal;
            EmpresaReferencia = empresaReferencia;
        }

        #region [ Properties ]

        public virtual string Descricao
        {
            get
            {
                return _Descricao;
            }

            protected set
            {
                _Descricao = value;
            }
        }
        public virtual bool Anualmente
        {
            get
            {
                return _Anualmente;
            }

            protected set
            {
                _Anualmente = value;
            }
        }
        public virtual ObjectId EmpresaReferencia
        {
            get
            {
                return _EmpresaReferencia;
            }

            protected set
            {
                _EmpresaReferencia = value;
            }
        }
        /// <summary>
        /// The field keeps the full original date, but readers of a yearly holiday get only its
        /// month and day in today's year. A holiday stored in any past year therefore reads back as
        /// the same day this year. A one-off holiday returns the stored date unchanged.
        /// </summary>
        public virtual DateTime DataInicial
        {
            get
            {
                // DateTime.Today is read on every call, so the result moves forward when the year
                // turns over.
                return Anualmente ? new DateTime(DateTime.Today.Year, _DataInicial.Month, _DataInicial.Day) : _DataInicial;
            }

            protected set
            {
                _DataInicial = value;
            }
        }
        /// <summary>
        /// Follows the same rule as DataInicial: a yearly holiday keeps its month and day but takes
        /// today's year.
        /// </summary>
        public virtual DateTime DataFinal
        {
            get
            {
                return Anualmente ? new DateTime(DateTime.Today.Year, _DataFinal.Month, _DataFinal.Day) : _DataFinal;
            }

            protected set
            {
                _DataFinal = value;
            }
        }

        #endregion [ Properties ]

        public Feriado()
        {
        }
    }
}
