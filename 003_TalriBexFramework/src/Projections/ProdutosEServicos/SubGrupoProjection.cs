/*
 * Maps subgroup conversion records to domain SubGrupo objects, copying the active flag, the
 * description and the parent group's description.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Cadastros.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class SubGrupoProjection
    {
        /// <summary>
        /// Private, so callers reach it only through MorfarCollection.
        /// </summary>
        private static SubGrupo Morfar(this SubGrupoConversao subGrupo)
        {
            var subGrupoSetor = FluentFactory<SubGrupoFactory>.Init()
                                                              .SetarAtivo(subGrupo.Ativo)
                                                              .SetarDescricao(subGrupo.Descricao)
                                                              .SetarGrupoDescricao(subGrupo.DescricaoGrupo)
                                                              .Criar();
            return subGrupoSetor;
        }

        public static IEnumerable<SubGrupo> MorfarCollection(this IEnumerable<SubGrupoConversao> subGrupos)
        {
            // Select is deferred, so each enumeration of the result builds new SubGrupo objects. A
            // null sequence makes Select throw ArgumentNullException at once.
            var subGrupoSetor = subGrupos.Select(Morfar);
            return subGrupoSetor;            
        }
    }
}
