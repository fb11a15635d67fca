/*
 * Flattens each group and its subgroups into one GrupoConversao per group, turning a list of full
 * groups into a materialized list of conversion objects. If any group fails to convert, that group
 * is logged and the error is rethrown with its Id appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.Grupos;
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;

namespace TalriBex.FrameworkDbf.Projections
{
    public static class GrupoProjection
    {
        public static IEnumerable<GrupoConversao> ProjectListModelAsConversao(this IEnumerable<GrupoCompleto> grupos)
        {
            // ToList runs the projection immediately, so any exception surfaces in this call
            // rather than later, when a caller enumerates the result.
            return grupos.Select(ProjectModelAsConversao).ToList();
        }

        private static GrupoConversao ProjectModelAsConversao(GrupoCompleto grupo)
        {
            try
            {
                var grupoConversao = new GrupoConversao();
                grupoConversao.SetarGrupo(grupo.Id, grupo.Ativo, grupo.Descricao);

                foreach (var subGrupo in grupo.SubGrupos)
                {
                    grupoConversao.SetarSubGrupo(subGrupo.Id, subGrupo.Ativo, subGrupo.Descricao, grupo.Id, grupo.Descricao);
                }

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
