using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios
{
    /// <summary>
    /// Municipalities by IBGE code. The code's first two digits are its state's code, so the state
    /// is known from the code alone; the list of municipality names is not in the source, so the
    /// name stays empty. Null for a code of no state.
    /// </summary>
    public static class MunicipioValueObjectService
    {
        public static Municipio ObterMunicipioPorCodigoIbge(int codigoIbge)
        {
            var codigoUf = codigoIbge / 100000;
            var uf = new UFValueObjectRepository().Dados.FirstOrDefault(x => x.CodigoIbge == codigoUf);
            return uf == null ? null : new Municipio(codigoIbge, null, uf);
        }
    }
}
