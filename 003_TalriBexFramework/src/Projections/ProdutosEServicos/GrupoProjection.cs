/*
 * Builds group-catalog objects from conversion data: a domain SubGrupo through its fluent factory,
 * and a GrupoPersistencia record that links subgroups by MongoDB ObjectId.
 */
using TalriBex.Framework.Models.Cadastros.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson;
using System.Collections.Generic;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class GrupoProjection
    {
        public static SubGrupo RetornaObjetoSubGrupo(this SubGrupoConversao subGrupoConversao)
        {
            return FluentFactory<SubGrupoFactory>
                  .Init()
                  .SetarAtivo(subGrupoConversao.Ativo)
                  .SetarDescricao(subGrupoConversao.Descricao)
                  .SetarGrupoDescricao(subGrupoConversao.DescricaoGrupo)
                  .Criar();
        }

        public static GrupoPersistencia RetornaObjetoGrupo(this GrupoConversao grupoConversao, IEnumerable<ObjectId> subGruposReferencia)
        {
            // Subgroup links come only from the caller-supplied ids; grupoConversao contributes
            // just its description and active flag.
            return new GrupoPersistencia(grupoConversao.Descricao, subGruposReferencia, grupoConversao.Ativo);
        }
    }
}
