/*
 * A group with its subgroups. The constructor starts SubGrupos as an empty list, so Add works
 * before any assignment.
 */
using System.Collections.Generic;

namespace TalriBex.ServiceDbf.Objects.ProdutosEServicos
{
    public class GrupoCompleto
    {
        public GrupoCompleto()
        {
            SubGrupos = new List<SubGrupoCompleto>();
        }
        public int Id { get; set; }

        public bool Ativo { get; set; }

        public string Descricao { get; set; }

        public IList<SubGrupoCompleto> SubGrupos { get; set; }
    }
}
