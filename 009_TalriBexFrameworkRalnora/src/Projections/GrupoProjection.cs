/*
 * Collects every input subgroup under a single group with Id 1 and the description "Grupo padrão".
 * The result holds one element, or none when the input is empty.
 */
using TalriBex.Framework.Models.Cadastros.Grupos;
using TalriBex.ServiceRalnora.Objects.Estoques;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkRalnora.Projections
{
    public static class GrupoProjection
    {
        public static IEnumerable<GrupoConversao> ProjectListModelAsConversao(this IEnumerable<Grupos> subGrupos)
        {
            // Empty input returns no group at all, rather than a default group with no subgroups.
            if (!subGrupos.Any())
                return Enumerable.Empty<GrupoConversao>();

            var grupos = new List<GrupoConversao>();

            var grupo = new GrupoConversao();

            var contador = 0;

            grupo.SetarGrupo(1, true, "Grupo padrão");

            foreach (var subGrupo in subGrupos)
            {
                contador++;

                // Each input's Id is overwritten with its 1-based position, so three subgroups
                // become 1, 2 and 3 whatever Ids they held.
                subGrupo.Id = contador;

                // Colons are removed from the description, and each subgroup is tied to the
                // group's own Id and Descricao.
                grupo.SetarSubGrupo(subGrupo.Id, subGrupo.Ativo, subGrupo.Descricao.Replace(":", ""), grupo.Id, grupo.Descricao);
            }

            grupos.Add(grupo);

            return grupos;
        }
    }
}
