/*
 * Resolves a framework country model to the Pais value object by looking up its BACEN code through
 * PaisValueObjectService.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class PaisProjection
    {
        public static MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises.Pais Morfar(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Pais pais)
        {
            if (!pais.Is<PaisNull>())
            {
                // Only CodigoBacen is read; the returned object comes entirely from the service.
                return PaisValueObjectService.ObterPaisPorCodigoBacen(pais.CodigoBacen);
            }

            return null;
        }
    }
}
