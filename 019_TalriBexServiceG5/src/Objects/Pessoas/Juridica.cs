/*
 * Data record with an int Id, a trade name and the responsible person's name.
 */
using TalriBex.ServiceG5.Objects.Pessoas;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
    public class Juridica
    {
        public int Id { get; set; }

        public string NomeFantasia { get; set; }

        public string NomeDoResponsavel { get; set; }
    }
}
