/*
 * Supplier role data holding only the last purchase date. The null variant uses DateTime.MinValue
 * as the no-date value.
 */
using System;
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class Fornecedor
    {
        public DateTime DataUltimaCompra { get; }

        public Fornecedor(DateTime? dataUltimaCompra)
        {
            DataUltimaCompra = dataUltimaCompra.ToDateTimeMinValue();
        }
    }

    public class FornecedorNull : Fornecedor
    {
        public FornecedorNull() : base(DateTime.MinValue)
        {

        }
    }
}
