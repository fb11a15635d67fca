/*
 * Subgroup entry whose Id products receive as IdSubGrupo when Descricao matches.
 */
namespace TalriBex.ServiceDbf.Objects.ProdutosEServicos
{
    public class SubGrupoCompleto
    {
        public int Id { get; set; }

        public bool Ativo { get; set; }

        public string Descricao { get; set; }
    }
}
