/*
 * Builds domain units of measure from three sources. A conversion record gives sigla and
 * description, a movement's historical unit adds the referenced unit, and the framework's unit
 * model adds the id. Only the last of these substitutes a default for missing input.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting;


namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class UnidadeMedidaProjection
    {
        public static UnidadeMedida RetornaObjetoUnidadeMedida(this UnidadeMedidaConversao unidadeMedidaConversao)
        {
            // Only sigla and description are set here; no id is passed, unlike in Morfar below.
            var unidadeMedida = FluentFactory<UnidadeMedidaFactory>.Init()
                                                                   .SetarSigla(unidadeMedidaConversao.Sigla)
                                                                   .SetarDescricao(unidadeMedidaConversao.Descricao)
                                                                   .Criar();
            return unidadeMedida;
        }

        public static UnidadeMedidaHistorico MorfarHistorico(this TalriBex.Framework.Models.Movimentacoes.Objects.ProdutosServicos.UnidadeMedidaHistorico unidadeMedidaHistorico)
        {
            // The history copy also carries UnidadeMedidaReferencia alongside its own description
            // and sigla, with no null-object check on the argument.
            return FluentFactory<UnidadeMedidaHistoricoFactory>.Init()
                                                               .SetarDescricao(unidadeMedidaHistorico.Descricao)
                                                               .SetarSigla(unidadeMedidaHistorico.Sigla)
                                                               .SetarUnidadeMedidaReferencia(unidadeMedidaHistorico.UnidadeMedidaReferencia)
                                                               .Criar();
        }

        public static UnidadeMedida Morfar(this UnidadeDeMedida unidadeDeMedida)
        {
            // A UnidadeDeMedidaNull input returns InformacaoPadrao.UnidadeMedidaPadrao rather than
            // null. A product without a unit thus gets whatever default InformacaoPadrao holds at
            // that moment, unlike the sector and serial projections, which return null.
            return unidadeDeMedida.Is<UnidadeDeMedidaNull>()
                   ? InformacaoPadrao.UnidadeMedidaPadrao
                   : FluentFactory<UnidadeMedidaFactory>.Init()
                                                        .SetarId(unidadeDeMedida.Id)
                                                        .SetarDescricao(unidadeDeMedida.Descricao)
                                                        .SetarSigla(unidadeDeMedida.Sigla)
                                                        .Criar();
        }
    }
}
