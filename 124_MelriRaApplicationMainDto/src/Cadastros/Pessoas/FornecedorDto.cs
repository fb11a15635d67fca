/*
 * Supplier data with a payment method that never holds null and a last-purchase date, plus a
 * null-object subclass whose reads return fixed empty values.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Financeiros.Formas;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof (FornecedorDtoNull))]
    public class FornecedorDto
    {
        /// <summary>
        /// The field starts as a null object, so the getter never returns null, even before any
        /// assignment.
        /// </summary>
        private FormaPagamentoDto _formaPagamento = new FormaPagamentoDtoNull();

        public virtual FormaPagamentoDto FormaPagamento
        {
            get { return _formaPagamento; }
            set
            {
                if (ReferenceEquals(value, null)) throw new ArgumentNullException("value");
                _formaPagamento = value;
            }
        }

        public virtual DateTime DataUltimaCompra { get; set; } = DateTime.MinValue;
    }

    public class FornecedorDtoNull : FornecedorDto
    {
        /// <summary>
        /// Only getters are overridden here. Assignments still reach the base setter and backing
        /// storage, but reads on this type always return the empty values.
        /// </summary>
        public override DateTime DataUltimaCompra
        {
            get { return DateTime.MinValue; }
        }

        public override FormaPagamentoDto FormaPagamento
        {
            get { return new FormaPagamentoDtoNull(); }
        }
    }
}
