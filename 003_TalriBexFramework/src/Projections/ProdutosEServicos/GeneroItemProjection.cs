/*
 * Resolves a product-genre model to the shared GeneroItem value object by looking it up by code,
 * not by building a new one; the Null variant yields null.
 */
using TalriBex.Framework.Helpers;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class GeneroItemProjection
    {
        public static GeneroItem Morfar(this Models.Cadastros.ProdutosEServicosEmpresa.Objects.GeneroItem generoItem)
        {
            if (!generoItem.Is<Models.Cadastros.ProdutosEServicosEmpresa.Objects.GeneroItemNull>())
            {
                return GeneroItemValueObjectService.ObterPorCodigo(generoItem.Codigo);
            }

            return null;
        }
    }
}
