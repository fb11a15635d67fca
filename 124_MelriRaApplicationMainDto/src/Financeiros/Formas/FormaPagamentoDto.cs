/*
 * FormaPagamentoDto extends EntityDto with payment settings: days to the first instalment,
 * instalment count, interval days, interest rate, first due month and day, a flag and an explicit
 * Intervalo list. FormaPagamentoDtoNull overrides each of these getters, plus Id, Ativo,
 * DataInclusao and Versao, to return fixed empty or default values. The KnownType attribute lets a
 * data contract serializer accept that subclass where the base type is declared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.Formas
{
    [KnownType(typeof(FormaPagamentoDtoNull))]
    public class FormaPagamentoDto : EntityDto
    {
        public virtual string Descricao { get => descricao; set => descricao = value; }
        public virtual int DiasPrimeiraParcela { get; set; }
        public virtual int QuantidadeParcela { get; set; }
        public virtual int DiasIntervalo { get; set; }
        public virtual decimal TaxaJuro { get; set; }
        public virtual int MesPrimeiroVencimento { get; set; }
        public virtual int DiaPrimeiroVencimento { get; set; }
        public virtual bool IsMesReferenciaPrimeiroVencimento { get; set; }

        /// <summary>
        /// Starts as an empty List&lt;int&gt;, and the setter keeps the caller's list by reference,
        /// so later changes to that list show through here.
        /// </summary>
        public virtual IList<int> Intervalo
        {
            get => intervalo;
            set => intervalo = value;
        }

        string descricao = string.Empty;
        IList<int> intervalo = new List<int>();
    }

    /// <summary>
    /// Assignments still reach the inherited setters, but each overridden getter returns a
    /// constant, so an instance reads as empty whatever is assigned.
    /// </summary>
    public class FormaPagamentoDtoNull : FormaPagamentoDto
    {
        public override string Id { get { return string.Empty; } }
        public override string Descricao { get { return string.Empty; } }
        public override int DiasPrimeiraParcela { get { return default; } }
        public override int QuantidadeParcela { get { return default; } }
        public override int DiasIntervalo { get { return default; } }
        public override decimal TaxaJuro { get { return default; } }
        public override bool Ativo { get { return default; } }
        public override DateTime DataInclusao { get { return DateTime.MinValue; } }
        public override TimeSpan Versao { get { return TimeSpan.Zero; } }
        public override int MesPrimeiroVencimento { get { return default; } }
        public override int DiaPrimeiroVencimento { get { return default; } }
        public override bool IsMesReferenciaPrimeiroVencimento { get { return default; } }

        /// <summary>
        /// Each read builds a fresh empty list, so items added to the returned list are gone on the
        /// next read.
        /// </summary>
        public override IList<int> Intervalo
        {
            get => new List<int>();
        }
    }
}
