using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Grupos;
using TalriBex.ServiceAdmG4.Objects.ProdutosEServico;

namespace TalriBex.FrameworkAdmG4.Projections
{
    /// <summary>
    /// Define os métodos de extensão para projetar o grupo e sub grupo da AdmG4 para o grupo do Conversor.
    /// </summary>
    public static class GrupoProjection
    {
        /// <summary>
        /// Projeta a coleção de SubGrupos da AdmG4 para a coleção de grupo do Conversor.
        /// </summary>
        public static IEnumerable<GrupoConversao> ProjectListModelAsConversao(this IEnumerable<Grupos_Novos> subGrupos)
        {
            // An empty input yields no groups at all, not even the default group.
            if ( !subGrupos.Any() )
                return Enumerable.Empty<GrupoConversao>();

            var grupos = new List<GrupoConversao>();
            // Every exported subgroup is placed under a single default group with id 1, since no
            // source group is read here.
            var grupoPadraoConversao = new GrupoConversao();
            grupoPadraoConversao.SetarGrupo(id: 1, true, "Grupo padrão");

            foreach (Grupos_Novos subGrupo in subGrupos)
            {
                try
                {
                    // Codigo is converted with ToInt and becomes the subgroup id, so two subgroups
                    // with the same code give the same id.
                    grupoPadraoConversao.SetarSubGrupo(id: subGrupo.Codigo.ToInt(),
                                                       statusCadastro: true,
                                                       descricao: subGrupo.Descricao,
                                                       idGrupo: grupoPadraoConversao.Id,
                                                       descricaoGrupo: grupoPadraoConversao.Descricao);

                }
                catch (Exception ex)
                {
                    ErrorInfo.GerarLog(subGrupo);
                    throw new Exception($"{ex.Message} - Código Sub Grupo - {subGrupo.Codigo}", ex.InnerException);
                }

            }

            // The default group is added only after all subgroups are attached, so the result
            // always holds exactly one group.
            grupos.Add(grupoPadraoConversao);

            return grupos;

        }
    }
}
