/*
 * Wraps every subgroup record into one default group conversion (id 1, active), or returns an
 * empty sequence when there are no records.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Grupos;
using TalriBex.ServiceNordetra.Objects.Estoques;

namespace TalriBex.FrameworkNordetra.Projections
{
    public static class GrupoProjection
    {
        public static IEnumerable<GrupoConversao> ProjectListModelAsConversao(this IEnumerable<Tb_Est_Grupo> subGrupos)
        {
            // An empty input yields no group at all, rather than a default group with no
            // subgroups.
            if (!subGrupos.Any())
                return Enumerable.Empty<GrupoConversao>();

            var grupos = new List<GrupoConversao>();

            var grupoPadraoConversao = new GrupoConversao();
            grupoPadraoConversao.SetarGrupo(1, true, "Grupo padrão");

            foreach (var subGrupo in subGrupos)
            {
                // Each record's Id_Grupo becomes a subgroup id, linked to the default group's id
                // and description.
                grupoPadraoConversao.SetarSubGrupo(subGrupo.Id_Grupo, true, subGrupo.Descricao, grupoPadraoConversao.Id, grupoPadraoConversao.Descricao);
            }

            grupos.Add(grupoPadraoConversao);

            return grupos;
        }
    }
}
