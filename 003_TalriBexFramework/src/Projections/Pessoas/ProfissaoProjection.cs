/*
 * Rebuilds a domain Profissao from the framework model, returning null when the
 * Is<ProfissaoNull>() check succeeds.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Profissoes;
using MelriRa.Infrastructure.Crosscutting;


namespace TalriBex.Framework.Projections.Pessoas
{
    public static class ProfissaoProjection
    {
        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Profissoes.Profissao Morfar(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Profissao profissao)
        {
            if (!profissao.Is<ProfissaoNull>())
            {
                // Id, Versao, Ativo and Descricao are copied as they are, so the result carries
                // the source's identity and version.
                return FluentFactory<ProfissaoFactory>.Init()
                 .SetarId(profissao.Id)
                 .SetarVersao(profissao.Versao)
                 .SetarAtivo(profissao.Ativo)
                 .SetarDescricao(profissao.Descricao)
                 .Criar();
            }

            return null;
        }

    }
}
