/*
 * Builds domain Setor objects from two sources. A conversion record carries only the description.
 * The framework's sector model carries the id, active flag, description and version.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Setores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class SetorProjection
    {
        public static Setor RetornaObjetoSetor(this SetorConversao setorConversao)
        {
            // Only Descricao is passed to the factory here; Id, Ativo and Versao are not set,
            // unlike in Morfar below.
            var subGrupoSetor = FluentFactory<SetorFactory>.Init()
                                                           .SetarDescricao(setorConversao.Descricao)
                                                           .Criar();

            return subGrupoSetor;
        }

        public static Setor Morfar(this TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Setor setor)
        {
            // A SetorNull input yields null rather than a Setor. Otherwise Versao is carried over
            // along with Id, so the domain object keeps the stored version.
            return !setor.Is<TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.SetorNull>()
                ? FluentFactory<SetorFactory>.Init()
                                             .SetarId(setor.Id)
                                             .SetarAtivo(setor.Ativo)
                                             .SetarDescricao(setor.Descricao)
                                             .SetarVersao(setor.Versao)
                                             .Criar()
                : null;
        }
    }
}
