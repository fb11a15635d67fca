/*
 * Builds domain Marca objects from two sources: a conversion record describing a new brand, and a
 * stored brand model.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class MarcaProjection
    {
        public static Marca RetornaObjetoMarca(this MarcaConversao marcaConversao)
        {
            // Only the active flag and description are set, so the result carries no Id or
            // version.
            return FluentFactory<MarcaFactory>
                       .Init()
                       .SetarAtivo(marcaConversao.Ativo)
                       .SetarDescricao(marcaConversao.Descricao)
                       .Criar();
        }

        public static Marca Morfar(this Models.Cadastros.ProdutosEServicosEmpresa.Objects.Marca marca)
        {
            // Id and version are copied so the domain object keeps the stored identity; the Null
            // variant yields null.
            if (!marca.Is<Models.Cadastros.ProdutosEServicosEmpresa.Objects.MarcaNull>())
            {

                return FluentFactory<MarcaFactory>
                    .Init()
                    .SetarId(marca.Id)
                    .SetarAtivo(marca.Ativo)
                    .SetarDescricao(marca.Descricao)
                    .SetarVersao(marca.Versao)
                    .Criar();
            }

            return null;
        }
    }
}
