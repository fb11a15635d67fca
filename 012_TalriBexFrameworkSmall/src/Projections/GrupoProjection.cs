/*
 * Turns a list of groups into conversion output by nesting every group as a subgroup under one
 * fixed parent group.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Grupos;
using TalriBex.IxdeTor.Objects;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkSmall.Projections
{
    public static class GrupoProjection
    {
        public static IEnumerable<GrupoConversao> ProjectListModelAsConversao(this IEnumerable<Grupo> subGrupos)
        {
            // Empty input yields an empty sequence rather than a parent with no subgroups.
            if (!subGrupos.Any())
                return Enumerable.Empty<GrupoConversao>();

            var grupos = new List<GrupoConversao>();

            var grupo = new GrupoConversao();

            grupo.SetarGrupo(1, true, "Grupo padrão");

            // The parent's Id and Descricao are passed along with each group, so three groups give
            // one parent holding three subgroups.
            foreach (var subGrupo in subGrupos)
                grupo.SetarSubGrupo(subGrupo.Registro.ToInt(), true, subGrupo.Nome, grupo.Id, grupo.Descricao);

            grupos.Add(grupo);

            return grupos;
        }
    }
}
