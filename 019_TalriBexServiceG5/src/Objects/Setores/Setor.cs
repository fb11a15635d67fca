/*
 * Sector record with an active flag, a non-nullable inclusion date and a description.
 */
using TalriBex.ServiceG5.Objects.Setores;
using TalriBex.ServiceG5.Types;
using System;

namespace TalriBex.ServiceG5.Objects.Setores
{
    public class Setor
    {
        public int Id { get; set; }

        public bool Ativo { get; set; }

        public DateTime DataInclusao { get; set; }

        public string Descricao { get; set; }
    }
}
