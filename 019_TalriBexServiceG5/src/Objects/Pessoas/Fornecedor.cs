/*
 * Data record with an int Id and a nullable last-purchase date.
 */
using TalriBex.ServiceG5.Objects.Pessoas;
using System;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
    public class Fornecedor
    {
        public int Id { get; set; }

        public DateTime? DataUltimaCompra { get; set; }
    }
}
