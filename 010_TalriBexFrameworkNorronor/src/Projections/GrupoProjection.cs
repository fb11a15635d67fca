/*
 * Folds stock groups into one conversion group under a fixed parent and returns it as a
 * one-element list.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Cadastros.Grupos;
using TalriBex.ServicesNorronor.Models;
using TalriBex.ServicesNorronor.Objects.ProdutosServicos;

namespace TalriBex.FrameworkNorronor.Projections
{
    public static class GrupoProjection
    {
        public static IEnumerable<GrupoConversao> ProjectListModelAsConversao(
            this IEnumerable<TGrupoEstoque> subGrupos)
        {
            // Empty input returns an empty sequence rather than a parent group with no children.
            if (!subGrupos.Any())
            {
                return Enumerable.Empty<GrupoConversao>();
            }

            var grupos = new List<GrupoConversao>();
            var grupoConversao = new GrupoConversao();
            // Must run before the loop, because each SetarSubGrupo call reads Id and Descricao
            // back as the child's parent.
            grupoConversao.SetarGrupo(1, true, "Grupo padrão");
            foreach (var subGrupo in subGrupos)
            {
                grupoConversao.SetarSubGrupo(subGrupo.Controle, true, subGrupo.Grupo, grupoConversao.Id,
                    grupoConversao.Descricao);
            }
            grupos.Add(grupoConversao);
            return grupos;
        }
    }
}
