/*
 * Converts source groups into GrupoConversao models. Each group is created from its id, active
 * flag and description, and then every one of its subgroups is attached through SetarSubGrupo,
 * together with the parent group's id and description.
 */
using TalriBex.ServicesSic.Objects.Produtos;
using TalriBex.Framework.Models.Cadastros.Grupos;
using System.Collections.Generic;

namespace TalriBex.FrameworkSic.Projections
{
    public static class GrupoProjection
    {
        /// <summary>
        /// Retorna a lista de grupos convertidas para o modelo JSON.
        /// </summary>
        /// <param name="grupos"></param>
        /// <returns></returns>
        public static IEnumerable<GrupoConversao> ProjectListModelAsGrupoConversao(this IEnumerable<Grupo> grupos)
        {
            // The list is built eagerly, so the source is enumerated only once and the returned
            // list keeps the source order.
            List<GrupoConversao> gruposConversao = new List<GrupoConversao>();

            foreach (Grupo grupo in grupos)
            {
                GrupoConversao grupoConversao = new GrupoConversao();
                grupoConversao.SetarGrupo(grupo.Id,
                                          grupo.Ativo,
                                          grupo.Descricao);

                // A group with no subgroups still yields one entry. A null SubGrupos collection
                // makes this foreach throw.
                foreach (SubGrupo subGrupo in grupo.SubGrupos)
                {
                    grupoConversao.SetarSubGrupo(subGrupo.Id,
                                                 subGrupo.Ativo,
                                                 subGrupo.Descricao,
                                                 grupo.Id,
                                                 grupo.Descricao);
                }

                gruposConversao.Add(grupoConversao);
            }

            return gruposConversao;
        }
    }
}
