/*
 * Plain data holder with an int Id, a decimal credit limit, a nullable last-sale date and a
 * TabelaPrecoId link.
 */
using System;
using TalriBex.ServiceG5.Objects.Pessoas;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
    public class Cliente
    {
        public int Id { get; set; }

        public decimal LimiteCredito { get; set; }

        public DateTime? DataUltimaVenda { get; set; }

        public int TabelaPrecoId { get; set; }
    }
}
