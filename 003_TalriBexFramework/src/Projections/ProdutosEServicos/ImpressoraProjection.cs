/*
 * Maps a printer conversion record to the domain Impressora through its fluent factory, copying
 * description, path and paper advance. There is no Null-variant check, so every input produces an
 * object.
 */
using TalriBex.Framework.Models.Cadastros.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class ImpressoraProjection
    {
        public static Impressora RetornaObjetoImpressora(this ImpressoraConversao impressoraConversao)
        {
            return FluentFactory<ImpressoraFactory>
                  .Init()
                  .SetarDescricao(impressoraConversao.Descricao)
                  .SetarCaminho(impressoraConversao.Caminho)
                  .SetarAvancoPapel(impressoraConversao.AvancoPapel)
                  .Criar();
        }
    }
}
