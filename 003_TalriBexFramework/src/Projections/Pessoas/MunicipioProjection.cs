/*
 * Resolves a framework municipality model to the shared Municipio value object by its IBGE code.
 * Null is returned when the Is<MunicipioNull>() check succeeds.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class MunicipioProjection
    {
        public static MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios.Municipio Morfar(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Municipio municipio)
        {
            if (!municipio.Is<MunicipioNull>())
            {
                // Only CodigoIbge is read, so the result reflects the service's data for that
                // code, not any other field of the model.
                return MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(municipio.CodigoIbge);
            }

            return null;
        }
    }
}
