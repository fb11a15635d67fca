/*
 * A kit header with code, name and active flag, carrying its IteKits lines in Itens.
 */
using System.Collections.Generic;

namespace TalriBex.ServiceAdmG4.Objects.Kit
{
    public class Kits
    {
        public string Codigo { get; set; }

        public string Nome { get; set; }

        public bool Ativo { get; set; }

        public IEnumerable<IteKits> Itens { get; set; }
    }
}
