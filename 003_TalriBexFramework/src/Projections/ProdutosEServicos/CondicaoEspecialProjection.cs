/*
 * Converts a special-condition model into the domain ICondicaoEspecial through its fluent factory,
 * copying price and quantity; the Null variant maps to null rather than to an empty object.
 */
using TalriBex.Framework.Helpers;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class CondicaoEspecialProjection
    {
        public static ICondicaoEspecial Morfar(this Models.Cadastros.ProdutosEServicosEmpresa.Objects.CondicaoEspecial condicaoEspecial)
        {
            // Callers must handle a null result whenever the input is the Null variant.
            if (!condicaoEspecial.Is<Models.Cadastros.ProdutosEServicosEmpresa.Objects.CondicaoEspecialNull>())
            {
                return FluentFactory<CondicaoEspecialFactory>
                    .Init()
                    .SetarPreco(condicaoEspecial.Preco)
                    .SetarQuantidade(condicaoEspecial.Quantidade)
                    .Criar();
            }

            return null;
        }
    }
}
