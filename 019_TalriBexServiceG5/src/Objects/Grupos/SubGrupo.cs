/*
 * Holds one subgroup record, with GrupoId and ImpressoraId kept as plain integers rather than
 * object references.
 */
using System;

namespace TalriBex.ServiceG5.Objects.Grupos
{
    public class SubGrupo
    {
        public int Id { get; set; }
        public DateTime DataInclusao { get; set; }
        public bool Ativo { get; set; }
        public string Descricao { get; set; }
        public int ImpressoraId { get; set; }
        public int GrupoId { get; set; }
    }
}
