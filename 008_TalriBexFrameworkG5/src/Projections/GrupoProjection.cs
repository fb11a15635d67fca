/*
 * Turns Grupo models into GrupoConversao objects and adds each subgroup under its group. The
 * extension converts and builds the whole list at once. A group that fails is logged and rethrown
 * with its Id.
 */
using System.Collections.Generic;
using TalriBex.ServiceG5.Objects.Grupos;
using TalriBex.Framework.Models.Cadastros.Grupos;
using System.Linq;
using System;
using TalriBex.Framework.Errors;

namespace TalriBex.FrameworkG5.Projections
{
    public static class GrupoProjection
    {
        public static IEnumerable<GrupoConversao> ProjectListModelAsConversao(this IEnumerable<Grupo> grupos)
        {
            return grupos.Select(grupo => { return ProjectModelAsConversao(grupo); }).ToList();
        }

        private static GrupoConversao ProjectModelAsConversao(Grupo grupo)
        {
            try
            {
                var grupoConversao = new GrupoConversao();

                grupoConversao.SetarGrupo(grupo.Id, grupo.Ativo, grupo.Descricao);

                foreach (var subGrupo in grupo.SubGrupos)
                    grupoConversao.SetarSubGrupo(subGrupo.Id, subGrupo.Ativo, subGrupo.Descricao, grupo.Id, grupo.Descricao);

                return grupoConversao;
            }
            catch (Exception ex)
            {
                ErrorInfo.GerarLog(grupo);
                throw new Exception(string.Format("{0} - Id Grupo - {1}", ex.Message, grupo.Id), ex.InnerException);
            }
        }
    }
}
