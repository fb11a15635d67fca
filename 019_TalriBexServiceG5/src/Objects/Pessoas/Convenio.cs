/*
 * Data record pairing an int Id with a decimal discount percentage.
 */
using TalriBex.ServiceG5.Objects.Ecfs;
using TalriBex.ServiceG5.Objects.Pessoas;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
    public class Convenio
    {
        public int Id { get; set; }

        public decimal PercentualDesconto { get; set; }
    }
}
