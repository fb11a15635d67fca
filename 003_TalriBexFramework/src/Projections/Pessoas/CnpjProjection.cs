/*
 * Yields the CNPJ number text only for a legal person whose document is not the null object; every
 * other case gives null.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Documento;
using TalriBex.Framework.Models.Enums.Pessoa;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class CnpjProjection
    {
        public static string Morfar(this Cnpj cnpj, bool tipoJuridica)
        {
            return cnpj.Is<CnpjNull>() || !tipoJuridica
                ? null
                : cnpj.Numero;
        }
    }
}
