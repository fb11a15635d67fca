/*
 * Plain data holder for a product group: active flag, description and subgroup names.
 */
using System.Collections.Generic;

namespace TalriBex.ServiceDbf.Objects.ProdutosEServicos
{
    public class Grupo
    {
        public bool Ativo { get; set; }
        public string Descricao { get; set; }
        public List<string> SubGrupos { get; set; } = new List<string>();
    }
}
