/*
 * Describes a cost-price calculation as a description plus a sequence of constituents, each with a
 * code, a description and an integer value. AdicionarConstituidores fills the sequence and turns a
 * null argument into an empty list. The Null subclasses return fixed empty values for use where no
 * calculation or constituent exists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.CalculosPrecoCusto
{
    [KnownType(typeof(CalculoPrecoCustoDtoNull))]
    public class CalculoPrecoCustoDto : EntityDto
    {
        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }
        public virtual IEnumerable<ConstituidorDto> Constituidores
        {
            get { return _constituidores; }
            set { _constituidores = value; }
        }

        /// <summary>
        /// Replaces the sequence rather than appending to it. A null argument becomes an empty
        /// List&lt;ConstituidorDtoNull&gt;, which fits the IEnumerable&lt;ConstituidorDto&gt;
        /// property through covariance.
        /// </summary>
        public void AdicionarConstituidores(IEnumerable<ConstituidorDto> constituidoresDto)
        {
            Constituidores = constituidoresDto ?? new List<ConstituidorDtoNull>();
        }

        public override string ToText { get { return Descricao; } }

        [AllowNull] private string _descricao = string.Empty;
        /// <summary>
        /// Starts empty, so enumerating Constituidores on a fresh object yields no items instead of
        /// failing on null.
        /// </summary>
        [AllowNull] private IEnumerable<ConstituidorDto> _constituidores = new List<ConstituidorDtoNull>();
    }

    public class CalculoPrecoCustoDtoNull : CalculoPrecoCustoDto
    {
        public override string Descricao { get { return string.Empty; } }
        /// <summary>
        /// Hands out a new empty list on each read, so nothing can accumulate on the null object.
        /// </summary>
        public override IEnumerable<ConstituidorDto> Constituidores { get { return new List<ConstituidorDtoNull>(); } }
        public override string Id { get { return string.Empty; } }
        public override bool Ativo { get { return false; } }
        public override DateTime DataInclusao { get { return DateTime.MinValue; } }
        public override TimeSpan Versao { get { return TimeSpan.Zero; } }
        public override string ToText { get { return string.Empty; } }
    }

    [KnownType(typeof(ConstituidorDtoNull))]
    public class ConstituidorDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }
        public virtual int Valor { get; set; }

        [AllowNull] private string _descricao = string.Empty;
    }

    public class ConstituidorDtoNull : ConstituidorDto
    {
        public override int Codigo { get { return 0; } }
        public override string Descricao { get { return string.Empty; } }
        public override int Valor { get { return 0; } }
    }
}
