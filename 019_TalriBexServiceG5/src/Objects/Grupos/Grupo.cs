/*
 * Holds one group record: its id, Descricao, inclusion timestamp, Ativo flag and the SubGrupo rows
 * listed under it.
 */
using System;
using System.Collections.Generic;

namespace TalriBex.ServiceG5.Objects.Grupos
{
    public class Grupo
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
        public DateTime DataInclusao { get; set; }
        public bool Ativo { get; set; }
        public IEnumerable<SubGrupo> SubGrupos { get; set; }   
    }
}
